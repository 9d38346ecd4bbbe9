// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject): no Java
// runs. An object records the intent that CallMail builds (action, data, extras); the activity's
// startActivity reports that intent through Debug.Log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        string action;            // an Intent's action
        AndroidJavaObject data;   // an Intent's data (a Uri)
        string uri;               // a Uri's text
        readonly List<KeyValuePair<string, object>> extras = new List<KeyValuePair<string, object>>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            object result = Invoke(methodName, args);
            return result is T t ? t : default(T);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        /// <summary>
        /// Unlike Unity, which runs the named Java method, this stub acts only on setAction,
        /// setData, putExtra and startActivity; any other name is logged and returns null, so
        /// Call&lt;T&gt; gives default(T).
        /// </summary>
        object Invoke(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "setAction": action = (string)args[0]; return this;
                case "setData": data = (AndroidJavaObject)args[0]; return this;
                case "putExtra": extras.Add(new KeyValuePair<string, object>((string)args[0], args[1])); return this;
                case "startActivity":
                    AndroidJavaObject intent = (AndroidJavaObject)args[0];
                    Debug.Log("startActivity: action=" + intent.action + " data=" + intent.data + " extras={" +
                        string.Join(", ", intent.extras.Select(e => e.Key + "=" + e.Value)).Replace("\n", "\\n") + "}");
                    return null;
            }
            Debug.Log("AndroidJavaObject " + className + "." + methodName + ": not recorded");
            return null;
        }

        public override string ToString() { return uri ?? className; }

        protected static AndroidJavaObject MakeUri(string text) { return new AndroidJavaObject("android.net.Uri") { uri = text }; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            object value;
            // Unlike Unity, which reads the Java static field, only these four names give a value
            // here; any other is logged and gives default(T).
            switch (className + "." + fieldName)
            {
                case "android.content.Intent.ACTION_SENDTO": value = "android.intent.action.SENDTO"; break;
                case "android.content.Intent.EXTRA_SUBJECT": value = "android.intent.extra.SUBJECT"; break;
                case "android.content.Intent.EXTRA_TEXT": value = "android.intent.extra.TEXT"; break;
                case "com.unity3d.player.UnityPlayer.currentActivity": value = new AndroidJavaObject("android.app.Activity"); break;
                default: Debug.Log("AndroidJavaClass " + className + "." + fieldName + ": not recorded"); value = null; break;
            }
            return value is T t ? t : default(T);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object value = null;
            if (className == "android.net.Uri" && methodName == "parse") value = MakeUri((string)args[0]);
            else Debug.Log("AndroidJavaClass " + className + "." + methodName + ": not recorded");
            return value is T t ? t : default(T);
        }
    }
}
