// Part of the stand-in for the Unity engine: web requests; there is no network, so each fails at once, unless a
// test's own call has put a reply for that URL in WWW.served.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW
    {
        /// <summary>Replies a test serves by URL; nothing else answers.</summary>
        public static readonly Dictionary<string, string> served = new Dictionary<string, string>();

        readonly string reply;

        public WWW(string url) { served.TryGetValue(url, out reply); }

        public string error { get { return reply == null ? "no network" : null; } }
        public string text { get { return reply ?? ""; } }
        public Texture2D texture { get { return null; } }
    }

    public class WWWForm
    {
        /// <summary>The fields added: strings, and byte arrays for binary data.</summary>
        public readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { fields[fieldName] = contents; }
    }
}
