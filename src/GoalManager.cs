using Welrinor;

/// <summary>Keeps the player's goals; it has no setup work of its own.</summary>
public class GoalManager : WelrinorSingleton<GoalManager>
{
}
