/// <summary>
/// The way a figure faces.
/// </summary>
public enum FaceDirection
{
    Left,
    Right
}
