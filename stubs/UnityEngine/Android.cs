// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: no Android here. Every call is
// logged with Debug.Log and returns the default value.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        protected void Note(string what, string method, object[] args)
            => Debug.Log(GetType().Name + "." + what + " " + method + " (" + className + ")"
                         + (args.Length > 0 ? " " + string.Join(", ", args.Select(a => a ?? "null")) : ""));

        public void CallStatic(string methodName, params object[] args) => Note("CallStatic", methodName, args);
        public T GetStatic<T>(string fieldName) { Note("GetStatic", fieldName, new object[0]); return default; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
