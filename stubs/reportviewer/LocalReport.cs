// Stand-in for Microsoft.Reporting.WinForms' LocalReport, a Windows report engine that Mono cannot run: the members 018 calls.
// A report renderer is not rebuilt: the report definition (.rdlc at ReportPath) names its data sets with their
// fields and its parameters; Render checks the data sources and parameters against it and writes plainly the parameters and, for
// each data set, its rows' fields: "PDF" as a one-font PDF, "Excel" as an Excel 2003 XML workbook, "Image" as one PNG (or the
// device info's OutputFormat) per page of 50 lines; any other format is refused as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

    public class Warning
    {
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class LocalReport : IDisposable
    {
        private readonly List<ReportParameter> parameters = new List<ReportParameter>();

        public LocalReport()
        {
            DataSources = new List<ReportDataSource>();
        }

        public IList<ReportDataSource> DataSources { get; private set; }
        public string ReportPath { get; set; }

        public void SetParameters(IEnumerable<ReportParameter> values)
        {
            parameters.AddRange(values);
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension,
            out string[] streams, out Warning[] warnings)
        {
            List<string> lines = Lines();
            encoding = null;
            streams = new string[0];
            warnings = new Warning[0];
            switch (format)
            {
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    return Pdf(lines);
                case "Excel":
                    mimeType = "application/vnd.ms-excel";
                    fileNameExtension = "xls";
                    return Encoding.UTF8.GetBytes(Workbook(lines));
                default:
                    throw new NotSupportedException("The rendering extension " + format + " is not supported.");
            }
        }

        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            if (format != "Image") throw new NotSupportedException("The rendering extension " + format + " is not supported.");
            List<string> lines = Lines();
            string output = deviceInfo == null ? "PNG" : (string)XElement.Parse(deviceInfo).Element("OutputFormat") ?? "PNG";
            ImageFormat imageFormat = (ImageFormat)typeof(ImageFormat).GetProperty(output, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.IgnoreCase).GetValue(null, null);
            for (int page = 0; page * 50 < Math.Max(lines.Count, 1); page++)
            {
                using (var bitmap = new Bitmap(794, 1123))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (var font = new Font(FontFamily.GenericSansSerif, 9))
                {
                    graphics.Clear(Color.White);
                    int y = 20;
                    foreach (string line in lines.Skip(page * 50).Take(50)) { graphics.DrawString(line, font, Brushes.Black, 20, y); y += 20; }
                    Stream stream = createStream("Site Usage_" + (page + 1), output.ToLowerInvariant(), null, "image/" + output.ToLowerInvariant(), true);
                    bitmap.Save(stream, imageFormat);
                }
            }
            warnings = new Warning[0];
        }

        public void Dispose()
        {
        }

        /// <summary>The parameters, then each data set's rows as "field: value" pairs, after checking both against the definition.</summary>
        private List<string> Lines()
        {
            XDocument definition = XDocument.Load(ReportPath);
            XNamespace ns = definition.Root.Name.Namespace;
            var declared = definition.Descendants(ns + "ReportParameter").Select(p => (string)p.Attribute("Name")).ToList();
            var lines = new List<string>();
            foreach (ReportParameter parameter in parameters)
            {
                if (!declared.Contains(parameter.Name)) throw new ArgumentException("The report parameter '" + parameter.Name + "' is not defined.");
                lines.Add(parameter.Name + ": " + parameter.Value);
            }
            foreach (XElement dataSet in definition.Descendants(ns + "DataSet"))
            {
                ReportDataSource source = DataSources.FirstOrDefault(s => s.Name == (string)dataSet.Attribute("Name"));
                if (source == null) throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + (string)dataSet.Attribute("Name") + "'.");
                var fields = dataSet.Descendants(ns + "Field").Select(f => (string)f.Element(ns + "DataField")).ToList();
                foreach (object row in (IEnumerable)source.Value)
                    lines.Add(string.Join("; ", fields.Select(f => f + ": " + row.GetType().GetProperty(f).GetValue(row, null))));
            }
            return lines;
        }

        private static string Workbook(List<string> lines)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\"?><Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"><Worksheet ss:Name=\"Site Usage\"><Table>");
            foreach (string line in lines) sb.Append("<Row><Cell><Data ss:Type=\"String\">").Append(SecurityElement.Escape(line)).Append("</Data></Cell></Row>");
            return sb.Append("</Table></Worksheet></Workbook>").ToString();
        }

        /// <summary>A PDF of A4 pages, 50 lines each, in Helvetica.</summary>
        private static byte[] Pdf(List<string> lines)
        {
            var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var kids = new List<string>();
            for (int page = 0; page * 50 < Math.Max(lines.Count, 1); page++)
            {
                var text = new StringBuilder("BT /F1 9 Tf 40 800 Td 14 TL");
                foreach (string line in lines.Skip(page * 50).Take(50))
                    text.Append(" (").Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") '");
                text.Append(" ET");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count) + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
