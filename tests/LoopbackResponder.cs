using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace DeepL.Rpc.TextTranslation.Tests
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1, on a port from the system, that records each request and
    /// answers with the status and the JSON that the test sets.
    /// </summary>
    internal class LoopbackResponder : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public LoopbackResponder()
        {
            // Port 0 asks the system for a free port, which is given up again for HttpListener to
            // take.
            TcpListener portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            Address = "http://127.0.0.1:" + ((IPEndPoint) portFinder.LocalEndpoint).Port + "/";
            portFinder.Stop();
            listener.Prefixes.Add(Address);
            listener.Start();
            // Runs for the responder's whole life. Close in Dispose makes the pending
            // GetContextAsync fail, and that ends the loop.
            Task.Run(Serve);
        }

        public string Address { get; }
        /// <summary>
        /// Answer and StatusCode are read at each request, so a test may change them between calls.
        /// </summary>
        public string Answer { get; set; } = "";
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;
        public List<(string Path, string Referer, string Body)> Requests { get; } = new List<(string Path, string Referer, string Body)>();

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    // Recorded before the answer is sent, so a request is listed once the awaited
                    // call returns.
                    Requests.Add((context.Request.Url.AbsolutePath, context.Request.Headers["Referer"], reader.ReadToEnd()));
                }

                context.Response.StatusCode = (int) StatusCode;
                // An empty Answer sends an empty body.
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(Answer));
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
