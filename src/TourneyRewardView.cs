/*
 * Opens one reward chest and hands out its Reward entries one at a time. GiveChestRewrads moves
 * the chest onto the UI sorting layer, shows the tint and sets the animator's ScaleUp to 1. When
 * OnScaleUpEnd is called, the coroutine plays "Claimed" and gives each gift 0.75 s apart. It then
 * resets the animator and destroys the chest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TourneyRewardView : MonoBehaviour {
    public GameObject TintBG;
    [HideInInspector]
    public GameObject Chest;
    private Animator ChestScaleUpAnim;

    [HideInInspector]
    public Spine.Unity.SkeletonAnimation SkeletonAnimation;

    public List<GiftManager.GiftReward> Reward;

    public event Action<TourneyRewardView> Clicked = delegate { };
    private MeshRenderer chestMesh;

    /// <summary>
    /// This is a 1-based index into Reward, reset at each opening.
    /// </summary>
    private int RewardsCounter = 1;
    
    private void Start() {
        ChestScaleUpAnim = GetComponent<Animator>();
        TintBG.SetActive(false);
    }

    /// <summary>
    /// Clicked is raised first, so the popup drops this view before its gifts are given.
    /// </summary>
    public void OnClick() {
        Clicked(this);
        GiveChestRewrads();
    }

    internal void GiveChestRewrads() {
        chestMesh = Chest.GetComponent<MeshRenderer>();
        chestMesh.sortingLayerName = "UI";
        chestMesh.sortingOrder = 103;
        TintBG.SetActive(true);
        ChestScaleUpAnim.SetInteger("ScaleUp",1);
    }

    private void ShowEmptyChest() {
        ChestScaleUpAnim.SetInteger("ScaleUp",0);
        Destroy(Chest);
        TintBG.SetActive(false);
    }

    public void OnScaleUpEnd() {
        StartCoroutine(PlayChestOpenAnimation());
    }

    IEnumerator PlayChestOpenAnimation() {
        RewardsCounter = 1;
        yield return new WaitForSeconds(.25f);
        ChooseAnimationToPlay("Claimed");
        yield return new WaitForSeconds(1);

        // Example with 3 rewards: indices 0, 1 and 2 are given, and finalCollection is true only
        // for the third.
        while(RewardsCounter <= Reward.Count) {
            yield return new WaitForSeconds(0.75f);
            GiftManager.GiftReward reward = Reward[RewardsCounter - 1];
            GiftManager.Instance.GiveGift(Reward[RewardsCounter - 1],visual: true, finalCollection: RewardsCounter == Reward.Count,position: Chest.transform.parent.position);
            RewardsCounter++;
        }       
        yield return new WaitForSeconds(1.5f);

        ShowEmptyChest();
    }

    private void ChooseAnimationToPlay(string animState) {
        // Skips the animation if this object or its skeleton state is gone.
        if(this != null && SkeletonAnimation != null && SkeletonAnimation.state != null)
            SkeletonAnimation.state.SetAnimation(0,animState,false);
    }
}
