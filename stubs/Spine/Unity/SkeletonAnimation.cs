// Stand-in for the Spine runtime (a renderer): a world-space skeleton whose animation state runs on game time.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonRenderer
    {
        public AnimationState state;
        // The animation the inspector sets on track 0 from the start.
        [SerializeField] string _animationName;
        public bool loop;

        public AnimationState AnimationState
        {
            get
            {
                Initialize(false);
                return state;
            }
        }

        public string AnimationName => state?.GetCurrent(0)?.animation.name;

        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite)
            {
                return;
            }
            base.Initialize(overwrite);
            state = new AnimationState(skeletonDataAsset);
            if (!string.IsNullOrEmpty(_animationName))
            {
                state.SetAnimation(0, _animationName, loop);
            }
        }

        public bool IsValidAnimation(string animationName) => SkeletonDataAsset.FindAnimation(skeletonDataAsset, animationName) != null;

        // 0 for a name that is not an animation.
        public float GetAnimationDuration(string animationName) => SkeletonDataAsset.FindAnimation(skeletonDataAsset, animationName)?.duration ?? 0f;

        void Update()
        {
            state?.Update(Time.deltaTime);
        }
    }
}
