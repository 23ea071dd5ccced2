using UnityEngine;

/// <summary>
/// Makes player names such as "BraveOtter27" for players who have not chosen one.
/// </summary>
public static class RandomNameUtil
{
    private static readonly string[] Adjectives = { "Happy", "Brave", "Lucky", "Swift", "Clever", "Jolly", "Mighty", "Sunny", "Fuzzy", "Bouncy", "Witty", "Cosmic" };
    private static readonly string[] Nouns = { "Panda", "Otter", "Tiger", "Bubble", "Fox", "Dragon", "Koala", "Falcon", "Monster", "Penguin", "Comet", "Wizard" };

    public static string GetRandomName()
    {
        return Adjectives[Random.Range(0, Adjectives.Length)] + Nouns[Random.Range(0, Nouns.Length)] + Random.Range(10, 100);
    }
}
