/// <summary>
/// Special (boost) balls the gameplay loads; numbered apart from the colour ids 1, 2, 3...
/// </summary>
public enum BallType
{
    Pip_Bomb = 101,
    Pip_Fireball = 102,
    Pip_Magic = 103,
    Pip_Snake = 104
}
