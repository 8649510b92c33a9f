/*
 * Shares one instance of T, which the static initializer builds once with T's parameterless
 * constructor.
 */
namespace TD
{
    public class Singleton<T> where T : new()
    {
        protected Singleton()
        {
        }

        protected static T instance = new T();

        public static T Instance { get { return instance; } }
    }
}
