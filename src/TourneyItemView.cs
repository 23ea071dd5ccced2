using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Welrinor.Mogas.API;

/// <summary>
/// One leaderboard row: name, stars, rank or medal, flag, avatar, chest and rank-movement icon.
/// </summary>
public class TourneyItemView : MonoBehaviour
{
    public TourneyType TourneyType;
    public Image BGImage;
    public Image HueBG;
    public Image DisplayImage;
    public Image Country;
    public Image Medal;
    public Image TreasureBase;
    public Image RankStatus;
    public WelrinorText Name;
    public WelrinorText Rank;
    public WelrinorText Star;

    public int RankVal { get; private set; }
    public int ScoreVal { get; private set; }

    public void SetAttributes(string playerName, int score)
    {
        Name.Set(playerName);
        Star.Set(score.ToString());
        ScoreVal = score;
    }

    /// <summary>
    /// Medal rows show no number. Their rank is the row's place among the rows under the same
    /// parent, where the hidden row template is the first (rows are cloned beside it in order).
    /// </summary>
    public void SetMedal(Sprite medal)
    {
        Medal.sprite = medal;
        Medal.gameObject.SetActive(true);
        Rank.gameObject.SetActive(false);
        int rank = 0;
        Transform parent = transform.parent;
        for (int i = 0; parent != null && parent.GetChild(i) != transform; i++)
        {
            if (parent.GetChild(i).GetComponent<TourneyItemView>() != null)
            {
                rank++;
            }
        }
        RankVal = rank;
    }

    public void SetRank(int rank)
    {
        RankVal = rank;
        Rank.Set(rank.ToString());
        Rank.gameObject.SetActive(true);
        Medal.gameObject.SetActive(false);
    }
}
