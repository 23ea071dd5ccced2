// Stand-in for the Spine runtime (a renderer): holds the skeleton made from its data; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        Skeleton skeleton;
        int builtFor;

        // Built for this component; a copy made by Instantiate builds its own.
        public bool valid => builtFor == GetInstanceID();

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        // Rebuilds from skeletonDataAsset when overwrite is set or nothing was built yet.
        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
            {
                return;
            }
            skeleton = new Skeleton();
            builtFor = GetInstanceID();
        }

        public virtual void Awake()
        {
            Initialize(false);
        }
    }
}
