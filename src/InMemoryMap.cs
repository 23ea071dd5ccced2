using Welrinor;

/// <summary>A cache kept in memory for the session; it has no setup work of its own.</summary>
public class InMemoryMap : WelrinorSingleton<InMemoryMap>
{
}
