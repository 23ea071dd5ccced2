// Stand-in for the studio's in-game debug console package: the game imports its namespace but calls none of it.
namespace WelrinorConsole
{
    public static class DebugConsole
    {
    }
}
