// Part of the behaviac runtime stand-in: the base of the generated loader that registers agent metadata.
namespace behaviac
{
    public abstract class BehaviorLoader
    {
        public abstract bool Load();

        public abstract bool UnLoad();
    }
}
