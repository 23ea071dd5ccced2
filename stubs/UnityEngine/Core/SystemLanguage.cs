// Stand-in for the Unity engine: the device languages.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans = 0,
        English = 10,
        German = 15,
        Icelandic = 19,
        Japanese = 22
    }
}
