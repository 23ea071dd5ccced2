// Stand-in for TextMesh Pro's TextMeshProUGUI: a text on a canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
