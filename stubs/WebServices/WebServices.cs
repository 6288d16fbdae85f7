// Stand-in of the web services that ParamManager asks (country code, public address, parameter
// files and address details), which can't be had here. It serves on one loopback prefix:
//   GET /country          the caller's country code, from the address table, as a JSON string
//   GET /ip               the caller's own address, as a JSON string
//   GET /params/<file>    a file from the parameter folder
//   GET /ipdetail/<addr>  the details of an address from the table, as JSON {"ip":..,"postal":..}
// The address table is a text file read on every request; each line is "address country postal".
// An address that isn't in the table, or a file that isn't there, gives 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace PrivoVex.Stubs
{
    public sealed class WebServices : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string tablePath;
        private readonly string paramsFolder;

        public WebServices(string prefix, string tablePath, string paramsFolder)
        {
            this.tablePath = tablePath;
            this.paramsFolder = paramsFolder;
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: WebServices.exe <port> <address table file> <parameter folder>");
                Environment.Exit(2);
            }
            using (new WebServices("http://127.0.0.1:" + args[0] + "/", args[1], args[2]))
            {
                Console.WriteLine("Web services stand-in on http://127.0.0.1:{0}/ (Enter stops it)", args[0]);
                Console.ReadLine();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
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
                    return;
                }
                string body = Answer(context.Request);
                context.Response.StatusCode = body == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "not found");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                Console.WriteLine("{0} {1}", context.Request.Url.AbsolutePath, context.Response.StatusCode);
            }
        }

        private string Answer(HttpListenerRequest request)
        {
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            string caller = request.RemoteEndPoint.Address.ToString();
            if (path == "/ip")
                return "\"" + caller + "\"";
            if (path == "/country")
                return Lookup(caller, entry => "\"" + entry[1] + "\"");
            if (path.StartsWith("/ipdetail/"))
                return Lookup(path.Substring("/ipdetail/".Length), entry => "{\"ip\":\"" + entry[0] + "\",\"postal\":\"" + entry[2] + "\"}");
            if (path.StartsWith("/params/"))
            {
                string file = Path.Combine(paramsFolder, Path.GetFileName(path));
                return File.Exists(file) ? File.ReadAllText(file) : null;
            }
            return null;
        }

        private string Lookup(string address, Func<string[], string> answer)
        {
            string[] entry = File.ReadAllLines(tablePath)
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .FirstOrDefault(parts => parts.Length == 3 && parts[0] == address);
            return entry == null ? null : answer(entry);
        }
    }
}
