// Stand-in web server for the outside servers that the programs call and that no longer exist:
// the live site and its mirrors, the broadcasters' wiki page, the live aggregator feed, the error
// report address and the URL shorteners. It answers proxy-form requests by their Host, so a
// program run with http_proxy=http://127.0.0.1:PORT reaches it for every host. Every answer is
// computed from the state it holds (LiveSite.cs, Shorteners.cs).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIn
{
    public sealed class StandInServer : IDisposable
    {
        readonly HttpListener Listener = new HttpListener();
        readonly LiveSite Site;
        readonly Shorteners Shortener = new Shorteners();

        public int Port { get; private set; }

        /// <summary>
        /// The stand-in on PORT, with the lives and users of the world file at worldPath.
        /// </summary>
        public StandInServer(int port, string worldPath)
        {
            Port = port;
            Site = new LiveSite(worldPath);
            // Mono's listener takes proxy-form requests for any host only with a wildcard prefix.
            Listener.Prefixes.Add("http://*:" + port + "/");
        }

        public void Start()
        {
            Listener.Start();
            new Thread(AcceptLoop) { IsBackground = true, Name = "StandIn" }.Start();
        }

        void AcceptLoop()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = Listener.GetContext(); }
                catch (Exception) { return; }
                // Each request on its own thread, so a held comment request blocks no other.
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            try
            {
                if (!Site.Handle(context) && !Shortener.Handle(context))
                {
                    Send(context, 200, "text/html", "<html><body>" + WebUtility.HtmlEncode(context.Request.Url.ToString()) + "</body></html>");
                }
            }
            catch (Exception ex)
            {
                try { Send(context, 500, "text/plain", ex.ToString()); } catch (Exception) { }
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Writes a UTF-8 answer.
        /// </summary>
        public static void Send(HttpListenerContext context, int status, string contentType, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Reads a request's body as form fields (application/x-www-form-urlencoded).
        /// </summary>
        public static System.Collections.Specialized.NameValueCollection ReadForm(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                return System.Web.HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8);
            }
        }

        public void Dispose()
        {
            Listener.Close();
        }
    }
}
