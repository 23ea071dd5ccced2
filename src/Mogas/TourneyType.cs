/*
 * Names the four tournament boards, one for each prize field of PlayerReward.
 */
namespace Welrinor.Mogas.API
{
    public enum TourneyType
    {
        LEAGUE,
        GLOBAL,
        COUNTRY,
        PREMIUM
    }
}
