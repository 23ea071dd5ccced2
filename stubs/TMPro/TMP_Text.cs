// Stand-in for TextMesh Pro's TMP_Text: holds the text and settings the game sets; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; }
        public virtual TMP_FontAsset font { get; set; }
        public bool isRightToLeftText { get; set; }
        public float characterSpacing { get; set; }
    }
}
