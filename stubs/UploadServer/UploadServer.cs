// Plain stand-in for the upload and sales server that the kiosk's Utils.Server talks to; not the
// real thing. A small HTTP server on 127.0.0.1:
//   POST /upload         multipart file -> stored in <folder>/photos, answers {"url":"http://127.0.0.1:<port>/photos/<name>"}
//   GET  /photos/<name>  the stored file
//   POST /sales          one sale as JSON -> appended as a line to <folder>/sales.jsonl
//   GET  /sales          every stored sale, as a JSON array
//   GET  /               200 (the kiosk's internet check)
// Usage: mono UploadServer.exe [port [folder]]; otherwise PORT and FOLDER of App.config.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace UploadServer
{
    public class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string prefix;
        private readonly string photoFolder;
        private readonly string salesFile;
        private Thread thread;

        public Server(int port, string folder)
        {
            prefix = string.Format("http://127.0.0.1:{0}/", port);
            photoFolder = Path.Combine(folder, "photos");
            salesFile = Path.Combine(folder, "sales.jsonl");
            Directory.CreateDirectory(photoFolder);
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
            if (thread != null)
            {
                thread.Join();
            }
        }

        private void Run()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was closed.
                    return;
                }

                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0} {1}: {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, ex.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath;

            if (request.HttpMethod == "POST" && path == "/upload")
            {
                string name = StorePhoto(request);
                Answer(response, "application/json", Encoding.UTF8.GetBytes("{\"url\":\"" + prefix + "photos/" + name + "\"}"));
            }
            else if (request.HttpMethod == "GET" && path.StartsWith("/photos/"))
            {
                string file = Path.Combine(photoFolder, Path.GetFileName(path));
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                Answer(response, "image/jpeg", File.ReadAllBytes(file));
            }
            else if (request.HttpMethod == "POST" && path == "/sales")
            {
                string sale;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    sale = reader.ReadToEnd();
                }
                // JSON allows no raw line break inside a string, so one sale stays on one line.
                File.AppendAllText(salesFile, sale.Replace('\r', ' ').Replace('\n', ' ') + "\n", Encoding.UTF8);
                Answer(response, "application/json", Encoding.UTF8.GetBytes("{}"));
            }
            else if (request.HttpMethod == "GET" && path == "/sales")
            {
                string[] sales = File.Exists(salesFile) ? File.ReadAllLines(salesFile, Encoding.UTF8) : new string[0];
                Answer(response, "application/json", Encoding.UTF8.GetBytes("[" + string.Join(",", sales) + "]"));
            }
            else if (request.HttpMethod == "GET" && path == "/")
            {
                Answer(response, "text/plain", Encoding.UTF8.GetBytes("ok"));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        // The first part of the multipart body is the file: its headers end at a blank line and
        // its bytes at the next boundary. Latin-1 keeps one character per byte, so the indexes
        // found in the text are byte offsets.
        private string StorePhoto(HttpListenerRequest request)
        {
            byte[] body;
            using (MemoryStream memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }
            string boundary = request.ContentType.Split(';').Select(s => s.Trim()).First(s => s.StartsWith("boundary=")).Substring("boundary=".Length).Trim('"');
            string text = Encoding.GetEncoding(28591).GetString(body);

            int start = text.IndexOf("\r\n\r\n") + 4;
            int end = text.IndexOf("\r\n--" + boundary, start);
            string fileName = Regex.Match(text.Substring(0, start), "filename=\"([^\"]*)\"").Groups[1].Value;

            // The kiosk names every photo HHmmss.jpg, so the stored name is the time of arrival. The
            // address must stay short: the kiosk's QR code (version 7, level H) holds 64 bytes.
            string name = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + Path.GetExtension(fileName);
            using (FileStream file = File.Create(Path.Combine(photoFolder, name)))
            {
                file.Write(body, start, end - start);
            }
            return name;
        }

        private static void Answer(HttpListenerResponse response, string contentType, byte[] data)
        {
            response.ContentType = contentType;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }

        static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["PORT"]);
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["FOLDER"]);

            Server server = new Server(port, folder);
            server.Start();
            Console.WriteLine("upload/sales server stand-in on http://127.0.0.1:{0}/, data in {1}", port, Path.GetFullPath(folder));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
