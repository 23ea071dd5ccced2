/*
 * Keeps the shown blockable canvases in a stack where only the top one takes input. Add moves a
 * canvas to the top with a rising sorting order on a fixed layer and remembers its first original
 * sorting. Remove restores that sorting and reactivates the new top.
 */
namespace Welrinor
{
    using System.Collections.Generic;

    public class WelrinorBlockableCanvasManager : WelrinorSingleton<WelrinorBlockableCanvasManager>
    {
        private const string LAYER_NAME = "WelrinorBlockableCanvas";

        private int index;

        private WelrinorStack<IBlockableCanvas> canvasList
             = new WelrinorStack<IBlockableCanvas>();


        Dictionary<IBlockableCanvas, SortOrder> prevOrder =
            new Dictionary<IBlockableCanvas, SortOrder>();
        public void Add(IBlockableCanvas canvas)
        {
            if (!canvasList.IsEmpty() && canvas.IsBlockable())
            {
                canvasList.Peek().DeActive();
            }
            if (canvasList.Contains(canvas))
                canvasList.Remove(canvas);
            if (!prevOrder.ContainsKey(canvas))
            {
                prevOrder.Add(canvas, canvas.GetOrder());
            }
            // index only grows: adding A and then B gives orders 1 and 2, and re-adding A gives 3,
            // which sorts above B.
            canvas.SetOrder(new SortOrder(LAYER_NAME, ++index));
            canvasList.Push(canvas);
            canvas.Active();
        }

        public void Remove(IBlockableCanvas canvas)
        {
            canvas.DeActive();
            if (prevOrder.ContainsKey(canvas))
            {
                canvas.SetOrder(prevOrder[canvas]);
                prevOrder.Remove(canvas);
            }
            canvasList.Remove(canvas);

            // Example: with A under B, removing B deactivates it, restores its saved order and
            // reactivates A.
            if (!canvasList.IsEmpty() && canvas.IsBlockable())
                canvasList.Peek().Active();
        }
    }
}
