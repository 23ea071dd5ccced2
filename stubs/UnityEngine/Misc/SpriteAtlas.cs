// Stand-in for Unity's sprite atlas asset (UnityEngine.U2D): the game imports the namespace.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
    }
}
