// Stand-in for the Spine runtime (a renderer): marks an object that follows a bone; the stand-in has no bones, so it stays where it is put.
using UnityEngine;

namespace Spine.Unity
{
    public class BoneFollower : MonoBehaviour
    {
    }
}
