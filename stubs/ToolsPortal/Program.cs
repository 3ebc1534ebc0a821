// Stand-in for the tools portal's web service: answers the ReportError SOAP call of
// ApplicationService.asmx, prints each report and appends it to a file. Any other call gets a fault.
// Usage: ToolsPortal.exe <report file> [listener prefix, default http://localhost:8765/]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace ToolsPortal
{
    internal static class Program
    {
        private static readonly XNamespace Service = "http://tools-portal.example/Services/ApplicationService.asmx";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 1 ? args[1] : "http://localhost:8765/");
            listener.Start();
            Console.WriteLine("Listening on " + listener.Prefixes.First());
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                XElement answer;
                try
                {
                    XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Element(Service + "ReportError");
                    string report = string.Join(Environment.NewLine,
                        new[] { "applicationKey", "applicationName", "errorMessage", "traceMessages" }
                            .Select(name => name + ": " + (string)call.Element(Service + name)));
                    Console.WriteLine(report);
                    File.AppendAllText(args[0], report + Environment.NewLine);
                    answer = new XElement(Service + "ReportErrorResponse");
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                    answer = new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", "Only ReportError is answered here."));
                }
                context.Response.ContentType = "text/xml; charset=utf-8";
                using (var writer = new StreamWriter(context.Response.OutputStream))
                {
                    new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", answer)).Save(writer);
                }
            }
        }
    }
}
