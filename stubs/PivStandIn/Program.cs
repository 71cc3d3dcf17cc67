// Stand-in for the Swissdec PIV services (the ELM distributor and the KLE service endpoints that
// the transmitter reaches at the settings' service URIs, e.g. /piv/elm and /piv/kle): an HTTP
// server on 127.0.0.1 that answers SOAP 1.1 requests. Each operation is a static method marked
// [SoapOperation("RootElementLocalName")], in any file of this program: it gets the request body
// element and returns the reply body element, or throws SoapFault.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace PivStandIn
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SoapOperationAttribute : Attribute
    {
        public SoapOperationAttribute(string name) => Name = name;

        public string Name { get; }
    }

    /// <summary>
    /// An error the service answers with a SOAP fault (HTTP 500).
    /// </summary>
    public sealed class SoapFault : Exception
    {
        public SoapFault(string code, string message) : base(message) => Code = code;

        public string Code { get; }
    }

    public static class Program
    {
        public static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// The operations of every file, by the local name of the request's root element.
        /// </summary>
        private static readonly Dictionary<string, Func<XElement, XElement>> Operations = typeof(Program).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Select(m => (Method: m, Operation: m.GetCustomAttribute<SoapOperationAttribute>()))
            .Where(x => x.Operation != null)
            .ToDictionary(x => x.Operation.Name, x => x.Method.CreateDelegate<Func<XElement, XElement>>());

        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: piv-standin PORT [--elm-results-after=N]");
                return 2;
            }

            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"PIV stand-in listening on http://127.0.0.1:{port}/ ({string.Join(", ", Operations.Keys)})");

            while (true)
            {
                var context = listener.GetContext();
                Task.Run(() => Answer(context));
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            XElement reply;
            try
            {
                string text;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    text = reader.ReadToEnd();
                var body = XDocument.Parse(text).Root.Element(Soap + "Body").Elements().First();
                if (!Operations.TryGetValue(body.Name.LocalName, out var operation))
                    throw new SoapFault("soap:Client", $"Unknown operation {body.Name} at {context.Request.Url.AbsolutePath}");
                reply = operation(body);
                context.Response.StatusCode = 200;
            }
            catch (Exception e)
            {
                reply = new XElement(Soap + "Fault",
                    new XElement("faultcode", e is SoapFault fault ? fault.Code : "soap:Client"),
                    new XElement("faultstring", e.Message));
                context.Response.StatusCode = 500;
            }

            Console.WriteLine($"{context.Request.Url.AbsolutePath}: {reply.Name.LocalName}");
            // A reply that is a whole envelope (signed and encrypted) goes out as it is.
            var envelope = reply.Name == Soap + "Envelope" ? reply : new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", reply));
            var data = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }
}
