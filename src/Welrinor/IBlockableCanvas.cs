namespace Welrinor
{
    /// <summary>A canvas stacked by WelrinorBlockableCanvasManager: the top one takes input, the ones below are blocked.</summary>
    public interface IBlockableCanvas
    {
        void Active();
        void DeActive();
        bool IsBlockable();
        SortOrder GetOrder();
        void SetOrder(SortOrder val);
    }
}
