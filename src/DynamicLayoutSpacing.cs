/*
 * Sets a layout group's spacing to a fraction of its own width. One fraction is used below 700
 * units wide and another at or above it, and the width is read at the end of the frame after each
 * enable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DynamicLayoutSpacing : MonoBehaviour
{
    const float THRESHOLD_WIDTH = 700;
    const float THRESHOLD_HEIGHT = 0;

    [SerializeField] bool isGridLayout;
    [SerializeField] LayoutGroup layoutGroup;
    [SerializeField] [Range(-1f, 1f)] float minSpacingPercentage = -0.009f;
    [SerializeField] [Range(-1f, 1f)] float maxSpacingPercentage = 0.04f;

    void OnEnable()
    {
        StartCoroutine(_Check());
    }

    IEnumerator _Check()
    {
        yield return new WaitForEndOfFrame();
        Check();
    }

    void Check()
    {
        if (isGridLayout)
        {
            var layoutGrid = ((GridLayoutGroup)layoutGroup);
            var width = layoutGroup.GetComponent<RectTransform>().rect.width;

            // For example, a width of 600 gives -0.009 × 600 = -5.4 spacing, and a width of 1000
            // gives 0.04 × 1000 = 40. A grid gets the value on x only, with y set to 0.
            width = (width < THRESHOLD_WIDTH ?  minSpacingPercentage : maxSpacingPercentage)  * width;
            layoutGrid.spacing = new Vector2 (width, 0);
        }
        else
        {
            var width = layoutGroup.GetComponent<RectTransform>().rect.width;

            width = (width < THRESHOLD_WIDTH ? minSpacingPercentage : maxSpacingPercentage) * width;
            
            ((HorizontalOrVerticalLayoutGroup)layoutGroup).spacing = width;
        }
    }
}
