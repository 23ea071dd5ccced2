namespace Welrinor
{
    /// <summary>An entry of the back-key stack (WelrinorEscape).</summary>
    public interface IEscape
    {
        void Escaped();
    }
}
