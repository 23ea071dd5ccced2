// Stand-in for I2's MiniJSON: src only imports the namespace.
namespace I2.MiniJSON
{
    static class Json
    {
    }
}
