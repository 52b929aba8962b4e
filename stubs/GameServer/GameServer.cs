// Stand-in for the game server: an HTTP server on 127.0.0.1 that answers each request path with the JSON
// file data/<path>.json; a file data/<path>@<param>=<value>.json answers the requests that carry that
// parameter value (in the query or the form body). Plain data, no game rules; the chat relay (ChatRelay.cs) alone
// keeps the chat messages sent to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public sealed class DataServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string dataRoot;
        readonly ChatRelay chat;

        /// <summary>Starts serving dataRoot on a free loopback port.</summary>
        public DataServer(string dataRoot)
        {
            this.dataRoot = dataRoot;
            chat = new ChatRelay(dataRoot);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            Thread thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public int Port { get; private set; }

        /// <summary>The data folder copied beside the program that runs the server.</summary>
        public static string DefaultDataRoot
        {
            get { return Path.Combine(AppContext.BaseDirectory, "GameServerData"); }
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            Dictionary<string, string> parameters = Parameters(context.Request);
            string file = FindAnswer(context.Request.Url.AbsolutePath, parameters);
            byte[] body;
            if (file == null)
            {
                context.Response.StatusCode = 404;
                body = Encoding.UTF8.GetBytes("no answer for " + context.Request.Url.AbsolutePath);
            }
            else
            {
                context.Response.ContentType = "application/json; charset=utf-8";
                body = chat.Answer(context.Request.Url.AbsolutePath, parameters, File.ReadAllBytes(file));
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        static Dictionary<string, string> Parameters(HttpListenerRequest request)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            AddPairs(request.Url.Query.TrimStart('?'), parameters);
            if (request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    AddPairs(reader.ReadToEnd(), parameters);
                }
            }
            return parameters;
        }

        static void AddPairs(string text, Dictionary<string, string> parameters)
        {
            foreach (string pair in text.Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    parameters[WebUtility.UrlDecode(pair.Substring(0, equals))] = WebUtility.UrlDecode(pair.Substring(equals + 1));
                }
            }
        }

        /// <summary>data/&lt;path&gt;@&lt;param&gt;=&lt;value&gt;.json for a parameter the request carries, the parameters tried
        /// in the order of their names, else data/&lt;path&gt;.json.</summary>
        string FindAnswer(string urlPath, Dictionary<string, string> parameters)
        {
            string basePath = Path.Combine(dataRoot, urlPath.Trim('/').Replace('/', Path.DirectorySeparatorChar));
            foreach (KeyValuePair<string, string> parameter in new SortedDictionary<string, string>(parameters, StringComparer.Ordinal))
            {
                string specific = basePath + "@" + parameter.Key + "=" + parameter.Value + ".json";
                if (parameter.Value.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && File.Exists(specific))
                {
                    return specific;
                }
            }
            return File.Exists(basePath + ".json") ? basePath + ".json" : null;
        }

        public void Dispose()
        {
            listener.Close();
        }

        static void Main(string[] args)
        {
            string root = args.Length > 0 ? args[0] : DefaultDataRoot;
            using (DataServer server = new DataServer(root))
            {
                Console.WriteLine("GameServer: serving " + root + " on 127.0.0.1:" + server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
