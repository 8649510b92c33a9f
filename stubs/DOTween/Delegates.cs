// Part of the DOTween stand-in: the callback and the getter/setter delegates tweens take.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
