/// <summary>
/// What happens in a level, as the animated figures of the game scene (character, dragon) hear it
/// through the GameplayAnimReporter.
/// </summary>
public interface IGameplayAnim
{
    void GameStarting();
    void Throw();
    void BirdLanded(bool final);
    void Normal();
    void Win();
    void WinOver();
    void Lose();
    void Continue();
    void GameOver();
    void Aim();
    void Special(SpecialState specialState);
}
