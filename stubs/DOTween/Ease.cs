// Stand-in for DOTween (DG.Tweening): src only imports the namespace.
namespace DG.Tweening
{
    enum Ease
    {
    }
}
