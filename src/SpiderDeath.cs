/*
 * Plays an exit sequence for a spider object. On Start it sinks along a Bezier path to y -2.8,
 * then walks off sideways with a sound and destroys itself. Update re-sorts its MeshRenderer
 * against the bubble board's lowest row each frame.
 */
using System;
using Welrinor;
using Spine.Unity;
using TMPro;
using UnityEngine;

public class SpiderDeath : MonoBehaviour
{
    [SerializeField] private AnimationCurve flyCurve;

    void Start()
    {
        SkeletonAnimation anim = GetComponent<SkeletonAnimation>();

        int direction = 0;

        if (anim != null)
        {
            anim.AnimationState.SetAnimation(0, "hopping", true);
            direction = UnityEngine.Random.Range(1, 2);
        }

        Vector3 sinkEnd = new Vector3(0, 0.2f, 0);

        Vector3 pos = new Vector3(transform.position.x, -2.8f, transform.position.z);

        if (anim != null)
        {
            // This replaces "hopping" in the same frame, so "fall" is the animation seen during
            // the sink.
            anim.AnimationState.SetAnimation(0, "fall", true);
            direction = UnityEngine.Random.Range(1, 2);
        }

        // Four points form one Bezier segment that starts at the current position and ends at pos,
        // with controls at pos and 0.2 above it.
        LTBezierPath sinkTrail = new LTBezierPath(new[] {transform.position, pos, pos + sinkEnd, pos});

        // setEase(flyCurve) is chained after setOnComplete, so it eases this first move, not the
        // walk.
        LeanTween.move(gameObject, sinkTrail, 2f).setOnComplete(() =>
        {
            // The spider walks toward the side it landed on: x > 0 gives moveDir 1, target x 3 and
            // FlipX true; otherwise -1, target -3 and FlipX false.
            int moveDir = 1;
            if (transform.position.x > 0)
            {
                moveDir = 1;
            }
            else
            {
                moveDir = -1;
            }

            if (moveDir == 1)
            {
                GetComponent<SkeletonAnimation>().Skeleton.FlipX = true;
            }
            else if (moveDir == -1)
            {
                GetComponent<SkeletonAnimation>().Skeleton.FlipX = false;
            }

            anim.AnimationState.SetAnimation(0, "walk", true);
            anim.AnimationState.TimeScale = 1f;

            BaseManager.Instance.CreatePlayAudioObject(BaseManager.Instance.sfxUI.button);

            LeanTween.move(gameObject, new Vector3(moveDir * 3, transform.position.y - 0.5f, transform.position.z),1f)
                .setOnComplete(() =>
                {
                    Destroy(gameObject);
                });
        }).setEase(flyCurve);
    }

    void Update()
    {
        if(GameplayController.Instance!=null && GameplayController.Instance._bubbleBoard!=null)
        {
            // Mathf.Abs of the board's lowest Y sets the threshold; with lowest Y -4 the spider
            // draws at order -1 once below y 3, otherwise at 25.
            float lowY = Mathf.Abs(GameplayController.Instance._bubbleBoard.GetLowestY());
            if(transform.position.y < lowY - 1f)
            {
                GetComponent<MeshRenderer>().sortingOrder = -1;
            }
            else
            {
                GetComponent<MeshRenderer>().sortingOrder = 25;
            }
        }
    }
}
