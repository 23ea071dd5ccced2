// Stand-in for TextMesh Pro's TextMeshPro: a text in the world.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
