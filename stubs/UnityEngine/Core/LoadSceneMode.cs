// Stand-in for the Unity engine: how a scene is loaded (only Single is played here).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }
}
