/// <summary>
/// The kind of level being played: a normal level with a fixed number of balls, or the endless
/// (Neverland) mode.
/// </summary>
public enum GameType
{
    Normal,
    Infinte
}
