// Stand-in for SQL Server Reporting Services: the SOAP endpoints ReportService2005.asmx (native mode) and
// ReportService2006.asmx (SharePoint integrated mode) on 127.0.0.1, for the operations the parts call. The catalog is a
// folder: an item path (a "/Folder/Report" path or a SharePoint URL, its scheme left out) is a folder or file below it;
// a report file holds the definition as received, and <report>.datasources.xml its data sources.
// Usage: ReportServer.exe <port> <catalog folder> [<host name of this machine>, also answered]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace ReportServer
{
    static class Program
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static string catalog;

        static void Main(string[] args)
        {
            catalog = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(catalog);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            if (args.Length > 2) listener.Prefixes.Add("http://" + args[2] + ":" + args[0] + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
                context.Response.Close();
            }
        }

        static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (!path.EndsWith("/ReportService2005.asmx", StringComparison.OrdinalIgnoreCase)
                && !path.EndsWith("/ReportService2006.asmx", StringComparison.OrdinalIgnoreCase))
            {
                context.Response.StatusCode = 404;
                return;
            }
            XElement request;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                request = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Elements().First();
            XNamespace ns = request.Name.Namespace;
            XElement body;
            try
            {
                body = new XElement(ns + (request.Name.LocalName + "Response"), Operation(request, ns));
                context.Response.StatusCode = 200;
            }
            catch (ReportServerException ex)
            {
                body = new XElement(Soap + "Fault",
                    new XElement("faultcode", "soap:Server"),
                    new XElement("faultstring", ex.Code + ": " + ex.Message),
                    new XElement("detail", new XElement(ns + "ErrorCode", ex.Code)));
                context.Response.StatusCode = 500;
            }
            var envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)));
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Runs one operation; returns the content of its response element.</summary>
        static object Operation(XElement request, XNamespace ns)
        {
            Func<string, string> arg = name => (string)request.Element(ns + name);
            switch (request.Name.LocalName)
            {
                case "CreateFolder":
                    {
                        string folder = ItemFile(Join(arg("Parent"), arg("Folder")));
                        if (!Directory.Exists(ItemFile(arg("Parent")))) throw new ReportServerException("rsItemNotFound", "The item '" + arg("Parent") + "' cannot be found.");
                        if (Directory.Exists(folder)) throw new ReportServerException("rsItemAlreadyExists", "The item '" + Join(arg("Parent"), arg("Folder")) + "' already exists.");
                        Directory.CreateDirectory(folder);
                        return new XElement(ns + "ItemInfo", Item(Join(arg("Parent"), arg("Folder")), ns));
                    }
                case "CreateReport":
                    {
                        string report = Join(arg("Parent"), arg("Report"));
                        if (!Directory.Exists(ItemFile(arg("Parent")))) throw new ReportServerException("rsItemNotFound", "The item '" + arg("Parent") + "' cannot be found.");
                        if (File.Exists(ItemFile(report)) && arg("Overwrite") != "true") throw new ReportServerException("rsItemAlreadyExists", "The item '" + report + "' already exists.");
                        byte[] definition = Convert.FromBase64String(arg("Definition"));
                        XElement dataSources;
                        try
                        {
                            dataSources = DataSourcesOf(XDocument.Parse(Encoding.UTF8.GetString(definition).TrimStart('\uFEFF')).Root);
                        }
                        catch (System.Xml.XmlException ex)
                        {
                            throw new ReportServerException("rsInvalidReportDefinition", "The definition of this report is not valid: " + ex.Message);
                        }
                        File.WriteAllBytes(ItemFile(report), definition);
                        dataSources.Save(ItemFile(report) + ".datasources.xml");
                        return new XElement(ns + "ItemInfo", Item(report, ns));
                    }
                case "ListChildren":
                    {
                        string folder = ItemFile(arg("Item"));
                        if (!Directory.Exists(folder)) throw new ReportServerException("rsItemNotFound", "The item '" + arg("Item") + "' cannot be found.");
                        var items = Directory.GetDirectories(folder).Concat(Directory.GetFiles(folder).Where(f => !f.EndsWith(".datasources.xml")))
                            .OrderBy(f => f, StringComparer.Ordinal)
                            .Select(f => new XElement(ns + "CatalogItem", Item(Join(arg("Item"), Path.GetFileName(f)), ns)));
                        return new XElement(ns + "CatalogItems", items);
                    }
                case "GetItemDataSources":
                    {
                        string file = ItemFile(arg("Item")) + ".datasources.xml";
                        if (!File.Exists(file)) throw new ReportServerException("rsItemNotFound", "The item '" + arg("Item") + "' cannot be found.");
                        return InNamespace(XElement.Load(file), ns);
                    }
                case "SetItemDataSources":
                    {
                        string file = ItemFile(arg("Item")) + ".datasources.xml";
                        if (!File.Exists(file)) throw new ReportServerException("rsItemNotFound", "The item '" + arg("Item") + "' cannot be found.");
                        InNamespace(request.Element(ns + "DataSources"), XNamespace.None).Save(file);
                        return null;
                    }
                default:
                    throw new ReportServerException("rsOperationNotSupported", "The operation " + request.Name.LocalName + " is not supported.");
            }
        }

        /// <summary>The data sources a report definition embeds, as DataSourceDefinitions.</summary>
        static XElement DataSourcesOf(XElement report)
        {
            return new XElement("DataSources", report.Descendants().Where(e => e.Name.LocalName == "DataSource").Select(source =>
            {
                Func<string, string> property = name => source.Descendants().Where(e => e.Name.LocalName == name).Select(e => e.Value).FirstOrDefault();
                return new XElement("DataSource",
                    new XElement("Name", (string)source.Attribute("Name")),
                    new XElement("DataSourceDefinition",
                        new XElement("Extension", property("DataProvider")),
                        new XElement("ConnectString", property("ConnectString")),
                        new XElement("UseOriginalConnectString", "false"),
                        new XElement("OriginalConnectStringExpressionBased", "false"),
                        new XElement("CredentialRetrieval", property("IntegratedSecurity") == "true" ? "Integrated" : "Prompt"),
                        new XElement("WindowsCredentials", "false"),
                        new XElement("ImpersonateUser", "false"),
                        new XElement("Enabled", "true")));
            }));
        }

        static XElement[] Item(string path, XNamespace ns)
        {
            string file = ItemFile(path);
            return new[]
            {
                new XElement(ns + "ID", Guid.NewGuid()),
                new XElement(ns + "Name", Path.GetFileName(file)),
                new XElement(ns + "Path", path),
                new XElement(ns + "Type", Directory.Exists(file) ? "Folder" : "Report"),
            };
        }

        static XElement InNamespace(XElement element, XNamespace ns)
        {
            var copy = new XElement(ns + element.Name.LocalName, element.Attributes().Where(a => !a.IsNamespaceDeclaration));
            foreach (XNode node in element.Nodes())
                copy.Add(node is XElement child ? InNamespace(child, ns) : node);
            return copy;
        }

        static string Join(string parent, string name)
        {
            return parent.TrimEnd('/') + "/" + name;
        }

        /// <summary>The catalog file or folder of an item path; a URL's scheme is left out.</summary>
        static string ItemFile(string path)
        {
            int scheme = path.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) path = path.Substring(scheme + 3);
            string relative = path.Trim('/');
            if (relative.Split('/').Any(p => p == ".." || p == ".")) throw new ReportServerException("rsInvalidItemPath", "The path of the item '" + path + "' is not valid.");
            return Path.Combine(catalog, relative);
        }
    }

    class ReportServerException : Exception
    {
        public string Code;

        public ReportServerException(string code, string message) : base(message)
        {
            Code = code;
        }
    }
}
