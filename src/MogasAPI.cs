namespace Welrinor.Mogas.API
{
    /// <summary>Stand-in for the Mogas backend's API client; the tournament calls go through MogasTourneyManager.</summary>
    public class MogasAPI : WelrinorSingleton<MogasAPI>
    {
    }
}
