// Stand-in for TextMesh Pro's TMP_FontAsset: a font asset, known by its name.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }
}
