// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm, real HTTP requests through
// System.Net.Http. The setting UNITY_WWW_HOST (host:port) replaces the scheme, host and port of every
// URL; without it every request fails as on a phone with no network, and nothing leaves the machine.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0)
            {
                body.Append('&');
            }
            body.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(body.ToString()); }
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string requestUrl;
        volatile bool finished;
        byte[] body = new byte[0];
        string failure;

        public WWW(string url) : this(url, (byte[])null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data)
        {
        }

        WWW(string url, byte[] postData)
        {
            requestUrl = url;
            if (url.StartsWith("file://"))
            {
                ReadFile(url.Substring("file://".Length));
                return;
            }
            string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
            Uri uri;
            if (string.IsNullOrEmpty(host) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                failure = "Could not resolve host: " + (Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Host : url);
                finished = true;
                return;
            }
            string target = "http://" + host + uri.PathAndQuery;
            PlayerLoop.RequestStarted();
            Task.Run(() => Send(target, postData));
        }

        void ReadFile(string path)
        {
            if (File.Exists(path))
            {
                body = File.ReadAllBytes(path);
            }
            else
            {
                failure = "Couldn't open file " + path;
            }
            finished = true;
        }

        async Task Send(string target, byte[] postData)
        {
            try
            {
                HttpResponseMessage response;
                if (postData == null)
                {
                    response = await client.GetAsync(target);
                }
                else
                {
                    ByteArrayContent content = new ByteArrayContent(postData);
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    response = await client.PostAsync(target, content);
                }
                body = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                {
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            finally
            {
                finished = true;
                PlayerLoop.RequestFinished();
            }
        }

        public string url
        {
            get { return requestUrl; }
        }

        public bool isDone
        {
            get { return finished; }
        }

        public float progress
        {
            get { return finished ? 1f : 0f; }
        }

        public string error
        {
            get { return finished ? failure : null; }
        }

        public byte[] bytes
        {
            get { return finished ? body : new byte[0]; }
        }

        public string text
        {
            get { return finished ? new UTF8Encoding(false).GetString(body).TrimStart('\uFEFF') : string.Empty; }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public void Dispose()
        {
        }
    }
}
