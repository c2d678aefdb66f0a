/*
 * Serves HTTP on a loopback port chosen at construction and also acts as the service configuration
 * pointing at that port, so a client given this object sends its calls back to it. A background
 * loop takes one request at a time, records its details in properties that tests read afterward,
 * and answers with the current Status and Reply. Each request overwrites the recorded details, so
 * only the latest survives, while Calls counts them all.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Dorveza.Core.Services.RF;

namespace ElreRio.Tests.Services
{
    /// <summary>
    /// An HttpListener on a free loopback port that answers each request with Status/Reply and
    /// keeps what was sent.
    /// </summary>
    public sealed class LoopbackServer : IServiceConfig, IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public int Status { get; set; } = 200;
        public string Reply { get; set; } = "";
        public int Calls { get; private set; }
        public string Method { get; private set; }
        public Uri Url { get; private set; }
        public string Authorization { get; private set; }
        public string ContentType { get; private set; }
        public string Body { get; private set; }

        public LoopbackServer()
        {
            // Port 0 lets the OS pick a free port; the probe is stopped at once so HttpListener
            // can bind that same port through the prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            ServiceUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(ServiceUrl);
            _listener.Start();
            // Not awaited: the constructor returns with the listener already started, and requests
            // wait until GetContextAsync accepts them.
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                var context = await _listener.GetContextAsync();
                Calls++;
                Method = context.Request.HttpMethod;
                Url = context.Request.Url;
                Authorization = context.Request.Headers["Authorization"];
                ContentType = context.Request.ContentType;
                Body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var reply = Encoding.UTF8.GetBytes(Reply);
                // Everything is recorded before the response is written, so once a client has its
                // reply, the properties already describe that request.
                context.Response.StatusCode = Status;
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        public string ServiceUrl { get; }
        public string ServiceContentUrl => ServiceUrl;
        public string ServiceSignalRUrl => ServiceUrl;
        public int RequestTimeout => 30;
        public bool IsIgnoreCertificate => false;
        public ICertificateValidation CertificateValidation => null;

        public void Dispose() => _listener.Close();
    }
}
