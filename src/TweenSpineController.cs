/*
 * Once the TweenMe show started on enable calls back, initializes either the UI skeleton or the
 * world skeleton, chosen by isUI, and loops animName on track 0.
 */
using Spine.Unity;
using UnityEngine;

public class TweenSpineController : MonoBehaviour
{
    [SerializeField] TweenMe tweenMe;
    [SerializeField] bool isUI;
    [SerializeField] SkeletonGraphic skeletonGraphics;
    [SerializeField] SkeletonAnimation skeletonAnimation;
    [SpineAnimation] [SerializeField] string animName;

    void OnEnable()
    {
        tweenMe.Show(() =>
        {
            if (isUI)
            {
                skeletonGraphics.Initialize(true);
                // Setting the animation on track 0 with loop set to true keeps it repeating until
                // another animation replaces it.
                skeletonGraphics.AnimationState.SetAnimation(0, animName, true);
            }
            else
            {
                skeletonAnimation.Initialize(true);
                skeletonAnimation.AnimationState.SetAnimation(0, animName, true);
            }
        });
    }
}
