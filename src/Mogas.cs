namespace Welrinor.Mogas
{
    /// <summary>
    /// Stand-in for the Mogas backend client (the studio's cloud service). There is no backend on
    /// this machine, so Initialize has nothing to connect to.
    /// </summary>
    public class Mogas : WelrinorSingleton<Mogas>
    {
        /// <summary>The game's id on the backend; rows of shared config files are matched by it.</summary>
        public string GameId = "welrinor.bubbles";

        public void Initialize(string identityPoolId, bool logging)
        {
        }
    }
}
