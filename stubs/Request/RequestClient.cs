// Stand-in for the studio's request (backend web call) package: the game imports its namespace but calls none of it.
namespace Request
{
    public static class RequestClient
    {
    }
}
