// Part of the stand-in for the Unity engine: web requests; there is no network, so each fails at once.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url) { }

        public string error { get { return "no network"; } }
        public string text { get { return ""; } }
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
