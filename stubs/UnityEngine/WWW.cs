// Stand-in for Unity's web request (UnityEngine.WWW, WWWForm). The level server is not rebuilt:
// a POST is appended to www-posts.log under Application.persistentDataPath (url, then one
// "name=value" line per field, then a blank line) and completes at once with empty text.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0) body.Append('&');
            body.Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value));
        }

        /// <summary>The form encoded as application/x-www-form-urlencoded.</summary>
        public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }
    }

    public class WWW : CustomYieldInstruction
    {
        public readonly string url;
        public string text { get { return ""; } }
        public override bool keepWaiting { get { return false; } }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            string fields = string.Concat(Encoding.UTF8.GetString(postData).Split('&').Where(f => f.Length > 0)
                .Select(f => Uri.UnescapeDataString(f.Replace('+', ' ')) + "\n"));
            Directory.CreateDirectory(Application.persistentDataPath);
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "www-posts.log"), "POST " + url + "\n" + fields + "\n");
            Debug.Log("WWW POST " + url);
        }
    }
}
