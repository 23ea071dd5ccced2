/*
 * Lets a canvas join the blockable-canvas stack: Show hands it to the manager singleton, which
 * re-sorts it and switches its raycasting, and Hide hands it back. The explicit interface members
 * are what the manager calls. They toggle the GraphicRaycaster so that a covered canvas ignores
 * clicks, and they read or write the canvas's sorting layer and order as a SortOrder.
 */
namespace Welrinor
{
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(GraphicRaycaster), typeof(Canvas))]
    public class WelrinorBlockableCanvas : MonoBehaviour, IBlockableCanvas
    {
        private GraphicRaycaster raycaster;
        private Canvas myCanvas;

        private void Awake()
        {
            raycaster = GetComponent<GraphicRaycaster>();
            myCanvas = GetComponent<Canvas>();
        }

        public virtual void Show()
        {
            WelrinorSingleton<WelrinorBlockableCanvasManager>.Instance.Add(this);
        }
        public virtual void Hide()
        {
            // Skipped when no manager instance exists, so hiding during teardown does not go
            // through Instance.
            if (WelrinorSingleton<WelrinorBlockableCanvasManager>.HasInstance)
                WelrinorSingleton<WelrinorBlockableCanvasManager>.Instance.Remove(this);
        }

        void IBlockableCanvas.Active()
        {
            raycaster.enabled = true;
        }

        void IBlockableCanvas.DeActive()
        {
            raycaster.enabled = false;
        }

        bool IBlockableCanvas.IsBlockable()
        {
            return true;
        }

        SortOrder IBlockableCanvas.GetOrder()
        {
            return new SortOrder(myCanvas.sortingLayerName, myCanvas.sortingOrder);
        }

        void IBlockableCanvas.SetOrder(SortOrder val)
        {
            myCanvas.sortingOrder = val.sortingOrder;
            myCanvas.sortingLayerName = val.sortingLayer;
        }
    }
    /// <summary>
    /// Plain holder that pairs a sorting layer name with an order, used to save and restore a
    /// canvas's sorting.
    /// </summary>
    public class SortOrder
    {
        public int sortingOrder;
        public string sortingLayer;
        public SortOrder(string layer, int order)
        {
            sortingLayer = layer;
            sortingOrder = order;
        }
    }
}
