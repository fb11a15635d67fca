// Stand-in for Nancy.Hosting.Self's NancyHost (the package is served by no registry): listens on
// the base address with System.Net.HttpListener and answers each request through the
// bootstrapper's engine.
using System;
using System.IO;
using System.Net;
using System.Threading;
using Nancy.Bootstrapper;

namespace Nancy.Hosting.Self
{
    /// <summary>
    /// Start initialises the bootstrapper, takes its engine and listens on the base address. A
    /// background thread hands each request to the thread pool, where Answer strips the base path,
    /// runs the engine and writes out the status, headers, cookies and body.
    /// </summary>
    public class NancyHost : IDisposable
    {
        private readonly Uri _baseUri;
        private readonly INancyBootstrapper _bootstrapper;
        private HttpListener _listener;
        private INancyEngine _engine;

        public NancyHost(Uri baseUri, INancyBootstrapper bootstrapper, HostConfiguration configuration)
        {
            _baseUri = baseUri;
            _bootstrapper = bootstrapper;
            // Configuration is only stored. Nancy's NancyHost can add URL reservations when
            // CreateAutomatically is set, but this stub never reads it.
            Configuration = configuration;
        }

        public HostConfiguration Configuration { get; }

        public void Start()
        {
            _bootstrapper.Initialise();
            _engine = _bootstrapper.GetEngine();

            var prefix = _baseUri.ToString();
            _listener = new HttpListener();
            _listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            _listener.Start();

            var listener = _listener;
            new Thread(() => Listen(listener)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener?.Close();
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // Closing the listener ends the wait for the next request.
                    return;
                }

                ThreadPool.QueueUserWorkItem(state => Answer(context));
            }
        }

        private void Answer(HttpListenerContext listenerContext)
        {
            var request = listenerContext.Request;
            var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            body.Position = 0;

            var basePath = _baseUri.AbsolutePath.TrimEnd('/');
            var path = request.Url.AbsolutePath;
            var url = new Url
            {
                Scheme = request.Url.Scheme,
                HostName = request.Url.Host,
                Port = request.Url.Port,
                BasePath = basePath,
                Path = path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? path.Substring(basePath.Length) : path,
                Query = request.Url.Query
            };

            var response = _engine.HandleRequest(new Nancy.Request(request.HttpMethod, url, body, request.ContentType)).Response;
            var output = listenerContext.Response;
            try
            {
                output.StatusCode = (int)response.StatusCode;
                output.ContentType = response.ContentType;
                foreach (var header in response.Headers)
                {
                    output.AddHeader(header.Key, header.Value);
                }

                foreach (var cookie in response.Cookies)
                {
                    output.AppendHeader("Set-Cookie", cookie);
                }

                var contents = new MemoryStream();
                response.Contents(contents);
                output.ContentLength64 = contents.Length;
                contents.WriteTo(output.OutputStream);
            }
            finally
            {
                output.Close();
            }
        }
    }
}
