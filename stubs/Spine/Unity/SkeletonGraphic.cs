// Stand-in for the Spine runtime (a renderer): a UI skeleton whose animation state runs on game time; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        Skeleton skeleton;
        AnimationState state;
        int builtFor;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        // Rebuilds from skeletonDataAsset when overwrite is set or nothing was built for this component yet (a copy made by Instantiate builds its own).
        public void Initialize(bool overwrite)
        {
            if (builtFor == GetInstanceID() && !overwrite)
            {
                return;
            }
            skeleton = new Skeleton();
            state = new AnimationState(skeletonDataAsset);
            builtFor = GetInstanceID();
        }

        void Awake()
        {
            Initialize(false);
        }

        void Update()
        {
            state?.Update(Time.deltaTime);
        }
    }
}
