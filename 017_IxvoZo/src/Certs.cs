/*
 * Lists local-machine certificates from the Personal store that mention the machine name, pass
 * chain verification and whose enhanced key usage bytes match a fixed digit pattern, and writes
 * them to certResult.xml beside the executable. Main calls GetLocalCert, which takes the filtered
 * collection from GetCerts, deletes the old file and saves a fresh one. Each certificate becomes a
 * Certificate element under a CertInfo root. Four extensions are rendered as digit strings by
 * GetString. The XmlDocument is a static field reloaded on every call.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.IO;

namespace IxvoZo
{
    class Certs
    {
        /// <summary>
        /// The returned XML is discarded, so the saved file is the only lasting output.
        /// </summary>
        static void Main(string[] args)
        {
            Certs certso=new Certs();
            certso.GetLocalCert();
        }

        /// <summary>
        /// Trimming this to its directory is repeatable, since a path already ending in a backslash
        /// comes back unchanged.
        /// </summary>
        private string location = System.Reflection.Assembly.GetExecutingAssembly().Location;

        private X509Certificate2Collection GetCerts()
        {
            try
            {
                // Access Personal (MY) certificate store of the local machine

                X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);//查询本地计算机整操作系统证书


                // A CryptographicException from opening or from the loop is caught below and turns
                // into null instead of an empty collection.
                store.Open(OpenFlags.OpenExistingOnly);

                string myHostName = System.Environment.MachineName.ToLower();

                X509Certificate2Collection col = store.Certificates;
                X509Certificate2Collection myCol = new X509Certificate2Collection();
                foreach (X509Certificate2 cert in col)
                {

                    bool indexHaving = false;
                    // This is a substring match, so host "web" also matches a subject containing
                    // "webserver".
                    if (cert.Subject.IndexOf(myHostName, StringComparison.CurrentCultureIgnoreCase) != -1)
                    {
                        indexHaving = true;
                    }
                    // Short-circuiting means Verify runs only for subject matches, and the
                    // extension lookup only after verification succeeds.
                    if (indexHaving && cert.Verify() && cert.Extensions["2.5.29.37"] != null)
                    {


                        byte[] extension = cert.Extensions["2.5.29.37"].RawData;
                        string enhanceKeyUsage = "";
                        // Each byte is appended as decimal text with no separator, so bytes 0x30
                        // 0x0A give "4810".
                        foreach (byte x in extension)
                        {
                            enhanceKeyUsage += x.ToString();

                        }
                        // This is a plain substring test on that digit text, not a parse of the
                        // extension.
                        if (enhanceKeyUsage.Contains("155731"))
                        {
                            myCol.Add(cert);
                        }

                    }




                }

                return myCol;
            }
            catch (CryptographicException)
            {

                return null;
            }

        }



        public string GetLocalCert()
        {

            X509Certificate2Collection certs = GetCerts();

            // Keeps everything up to and including the last backslash, so "C:\tools\IxvoZo.exe"
            // becomes "C:\tools\", and the result file lands next to the program.
            location = location.Substring(0, location.LastIndexOf("\\") + 1);
 
            if (File.Exists(location + "certResult.xml"))
            {
                File.Delete(location + "certResult.xml");
            }
            if (certs != null && certs.Count != 0)
            {
                // Reloading clears elements left in the shared document by an earlier call.
                xmlForGetCerts.LoadXml("<CertInfo />");

                foreach (X509Certificate2 item in certs)
                {
                    // If one certificate throws, its partly filled element is never appended and
                    // the loop moves on.
                    try
                    {
                        XmlElement xmlElement = xmlForGetCerts.CreateElement("Certificate");
                        xmlElement.SetAttribute("SubjectName", item.SubjectName.Name);
                        xmlElement.SetAttribute("IssuerName", item.IssuerName.Name);
                        xmlElement.SetAttribute("FriendlyName", item.FriendlyName);
                        xmlElement.SetAttribute("ValidDate", item.NotAfter.ToUniversalTime().ToString());
                        foreach (X509Extension extension in item.Extensions)
                        {
                            // A failing extension only leaves its attribute out; the other
                            // attributes are still set.
                            try
                            {
                                if (extension.Oid.Value == "2.5.29.15")
                                {
                                    xmlElement.SetAttribute("keyUsage", GetString(extension.RawData));
                                }
                                else if (extension.Oid.Value == "2.5.29.19")
                                {
                                    xmlElement.SetAttribute("BasicConstraints", GetString(extension.RawData));
                                }
                                else if (extension.Oid.Value == "2.5.29.14")
                                {
                                    xmlElement.SetAttribute("SubjectKeyIdentifier", GetString(extension.RawData));
                                }
                                else if (extension.Oid.Value == "2.5.29.37")
                                {
                                    xmlElement.SetAttribute("EnhancedKeyUsage", GetString(extension.RawData));
                                }
                            }
                            catch
                            {
                            }
                        }
                        // FirstChild is the CertInfo root loaded above.
                        xmlForGetCerts.FirstChild.AppendChild(xmlElement);

                    }
                    catch
                    {

                    }

                }
                xmlForGetCerts.Save(location + "certResult.xml");
                // A non-empty result returns the XML, while the branch below saves an empty
                // CertInfo file and returns null.
                return xmlForGetCerts.OuterXml;

            }
            else
            {
                xmlForGetCerts.LoadXml("<CertInfo />");
                xmlForGetCerts.Save(location + "certResult.xml");
                return null;
            }
        }

        private static XmlDocument xmlForGetCerts = new XmlDocument();
        public static string GetString(byte[] bytes)
        {
            // Because key starts as null, an empty array returns null rather than an empty string,
            // and bytes {4, 2} give "42".
            string key = null;
            for (int i = 0; i < bytes.Length; i++)
            {
                string str = bytes[i].ToString();
                key += str;
            }
            return key;
        }
    }
}
