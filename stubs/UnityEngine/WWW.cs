// Stand-in for the Unity engine's WWW download: http(s) through HttpClient, file:// from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            if (url.StartsWith("file://"))
            {
                var path = url.Substring("file://".Length);
                download = Task.FromResult(File.Exists(path) ? File.ReadAllBytes(path) : null);
            }
            else
                download = client.GetByteArrayAsync(url);
        }

        public bool isDone { get { return download.IsCompleted; } }
        /// <summary>
        /// Every failure gives the same fixed message here, unlike Unity, whose error text
        /// describes what went wrong.
        /// </summary>
        public string error { get { return download.IsCompletedSuccessfully && download.Result != null ? null : "download failed"; } }
        public byte[] bytes { get { return error == null ? download.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

        public void Dispose() { }
    }
}
