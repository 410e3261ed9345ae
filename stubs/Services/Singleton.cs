// Stand-in for the WelbeVel common library's singleton access (outside code): one instance of T,
// made when first asked for.
namespace WelbeVel.Common
{
    public static class Singleton<T> where T : class, new()
    {
        static T instance;

        public static T Instance => instance ??= new T();
    }
}
