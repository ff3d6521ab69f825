// Stand-in for Unity's Android player bridge (AndroidJavaClass, AndroidJavaObject) and the Java
// plug-ins behind it: no Java runs, no ad is shown and no browser opened. Each CallStatic is
// recorded in Host.androidCalls with its class, method and arguments.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Host.androidCalls.Add((className, methodName, args));
        }

        /// <summary>A static field of the class, such as the player's currentActivity.</summary>
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
