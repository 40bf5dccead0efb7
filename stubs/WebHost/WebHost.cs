// Stand-in for xsp4: Debian's mono-xsp4 does not start under Mono 6.8 (it needs TLS types that
// Mono.Security no longer has). This plain host serves one ASP.NET application folder on a local
// address: HttpListener takes each request and hands it to ASP.NET (HttpRuntime) in the
// application's own domain, made by ApplicationHost, which needs this assembly in the folder's bin/.
// Usage: mono WebHost.exe <application folder> <prefix such as http://127.0.0.1:8080/>
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace WebHost
{
    public class Program : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            string root = Path.GetFullPath(args[0]);
            Program application = (Program)ApplicationHost.CreateApplicationHost(typeof(Program), "/", root);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[1]);
            listener.Start();
            Console.WriteLine("Serving " + root + " on " + args[1]);
            // Requests are taken and answered one at a time on this thread, whereas xsp4 serves
            // them concurrently.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                byte[] body;
                using (MemoryStream input = new MemoryStream())
                {
                    request.InputStream.CopyTo(input);
                    body = input.ToArray();
                }
                string[] responseHeaders;
                int status;
                byte[] output = application.Process(request.HttpMethod, request.Url.AbsolutePath.TrimStart('/'), request.Url.Query.TrimStart('?'),
                    request.Headers, body, out status, out responseHeaders);
                context.Response.StatusCode = status;
                for (int i = 0; i < responseHeaders.Length; i += 2)
                {
                    if (responseHeaders[i].Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                    context.Response.Headers.Add(responseHeaders[i], responseHeaders[i + 1]);
                }
                context.Response.OutputStream.Write(output, 0, output.Length);
                context.Response.Close();
            }
        }

        /// <summary>Runs one request through ASP.NET in the application's domain.</summary>
        public byte[] Process(string verb, string page, string query, NameValueCollection headers, byte[] body, out int status, out string[] responseHeaders)
        {
            WorkerRequest request = new WorkerRequest(verb, page, query, headers, body);
            // Each request on its own thread in this domain, as a web server runs it, so that
            // Response.End's thread abort ends this request alone.
            new Thread(() => HttpRuntime.ProcessRequest(request)).Start();
            request.Done.WaitOne();
            status = request.Status;
            responseHeaders = request.ResponseHeaders.ToArray();
            return request.Output.ToArray();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    internal class WorkerRequest : SimpleWorkerRequest
    {
        private readonly string verb;
        private readonly NameValueCollection headers;
        private readonly byte[] body;
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public readonly MemoryStream Output = new MemoryStream();
        public readonly List<string> ResponseHeaders = new List<string>();
        public int Status = 200;

        public WorkerRequest(string verb, string page, string query, NameValueCollection headers, byte[] body)
            : base(page, query, TextWriter.Null)
        {
            this.verb = verb;
            this.headers = headers;
            this.body = body;
        }

        public override string GetHttpVerbName() { return verb; }
        public override string GetKnownRequestHeader(int index) { return headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return headers[name]; }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> unknown = new List<string[]>();
            foreach (string name in headers.AllKeys)
            {
                if (GetKnownRequestHeaderIndex(name) < 0) unknown.Add(new[] { name, headers[name] });
            }
            return unknown.ToArray();
        }

        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        /// <summary>
        /// The status description is dropped, so HttpListener sends its own default text for the
        /// code.
        /// </summary>
        public override void SendStatus(int statusCode, string statusDescription) { Status = statusCode; }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            ResponseHeaders.Add(name);
            ResponseHeaders.Add(value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) { Output.Write(data, 0, length); }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            byte[] bytes = File.ReadAllBytes(filename);
            Output.Write(bytes, (int)offset, length < 0 ? bytes.Length - (int)offset : (int)length);
        }

        public override void EndOfRequest() { Done.Set(); }
    }
}
