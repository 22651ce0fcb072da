/*
 * Finds certificates in the local machine's personal store whose subject mentions this machine and
 * whose chain verifies, lets the user pick one, and can write a chosen certificate to a file.
 * ParseCertificateFromLocal filters the list from GetLocalCertificates one way for the server role
 * (the private key must export with its private parameters) and another for the client role (the
 * extended key usage bytes must match). GetLocalMachineCertificate then shows either a localized
 * warning or a selection dialog over that result. The static rm and culture fields are shared
 * state: rm is replaced on every GetLocalMachineCertificate call, and culture is passed to each
 * resource lookup.
 */
using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security.Cryptography;
using System.Security;
using System.Windows.Forms;
using System.Resources;
using System.Data.SqlClient;
using System.Globalization;

namespace ElbeTix
{
    public class CertificateUtil
    {
        /// <summary>
        /// Culture passed to every rm.GetString lookup here; while it is null, the resource manager
        /// uses the current UI culture.
        /// </summary>
        public static CultureInfo culture;

        /// <summary>
        /// Get current machine local certificates
        /// </summary>
        /// <returns>localcertificate</returns>
        public static System.Security.Cryptography.X509Certificates.X509Certificate2Collection GetLocalCertificates()
        {
            // OpenExistingOnly makes Open throw rather than create the store if it does not exist,
            // so callers see that case as an exception.
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.OpenExistingOnly);

            return store.Certificates;
        }

        /// <summary>
        /// Get current machine local certificates related to current machine
        /// </summary>
        /// <returns>localcertificate</returns>
        public static System.Security.Cryptography.X509Certificates.X509Certificate2Collection ParseCertificateFromLocal(bool isServer)
        {
            string machineName = System.Environment.MachineName.ToLower();

            X509Certificate2Collection allCertCollection = CertificateUtil.GetLocalCertificates();

            X509Certificate2Collection certCollection = new X509Certificate2Collection();

            foreach (X509Certificate2 cert in allCertCollection)
            {
                // The subject test is a case-insensitive substring match, so machine name "web1"
                // also matches a subject containing "web10". Verify builds and checks the chain,
                // and certificates that fail it are dropped for both roles.
                if (cert.Subject.IndexOf(machineName, StringComparison.CurrentCultureIgnoreCase) != -1
                        && cert.Verify())
                {
                    if (isServer)
                    {
                        try
                        {
                            // The call is made only for its exception. A certificate without a
                            // private key, or whose key cannot be exported with private
                            // parameters, throws and is skipped by the empty catch. Only
                            // certificates with an exportable key therefore reach the server list.
                            cert.PrivateKey.ToXmlString(true);

                            certCollection.Add(cert);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        if (cert.Extensions["2.5.29.37"] != null)
                        {
                            byte[] raw = cert.Extensions["2.5.29.37"].RawData;
                            string enhancedKeyUsage = "";
                            // Each byte of the extension is appended as its decimal text with no
                            // separator; for example, bytes 6, 8, 43 give "6843". The test below
                            // is a plain substring search over that text.
                            foreach (byte b in raw)
                            {
                                enhancedKeyUsage += b.ToString();
                            }

                            if (enhancedKeyUsage.Contains("155731"))
                            {
                                certCollection.Add(cert);
                            }
                        }
                    }
                }
            }
            return certCollection;
        }

        public static X509Certificate2 GetLocalMachineCertificate(bool isServer, IntPtr parent)
        {
            // Replaces the shared rm on every call; any language value other than exactly
            // "Japanese" selects the English resources.
            if (Form1.Language == "Japanese")
            {
                rm = new ResourceManager("ElbeTix.MivaRa.Japanese", typeof(Form1).Assembly);
            }
            else
            {
                rm = new ResourceManager("ElbeTix.MivaRa.English", typeof(Form1).Assembly);
            }
            X509Certificate2Collection certCollection = CertificateUtil.ParseCertificateFromLocal(isServer);
            X509Certificate2 cert;
            // With no candidates, the user gets a modal warning built from four resource strings
            // joined by "\n\r". Only the last string differs between the server (L0076) and client
            // (L0077) roles, and the method then returns null.
            if (certCollection == null || certCollection.Count <= 0)
            {
                string msg = string.Empty;

                string firstmsg = rm.GetString("L0072", culture);
                if (isServer)
                {
                    msg = rm.GetString("L0073", culture) + "\n\r" + rm.GetString("L0074", culture) + "\n\r" + rm.GetString("L0075", culture) + "\n\r" + rm.GetString("L0076", culture);
                }
                else
                {
                    msg = rm.GetString("L0073", culture) + "\n\r" + rm.GetString("L0074", culture) + "\n\r" + rm.GetString("L0075", culture) + "\n\r" + rm.GetString("L0077", culture);
                }

                WarningForm warningform = new WarningForm();
                warningform.ErrorForm_LB_ErrorMessage.Text = msg;
                warningform.ShowDialog();

                cert = null;
            }
            else
            {
                // SingleSelection limits the dialog to one certificate, and parent owns the dialog
                // window. Cancelling yields an empty collection, which maps to a null return, so
                // callers must handle null both when there were no candidates and when the user
                // cancelled.
                X509Certificate2Collection selectCertCollection = X509Certificate2UI.SelectFromCollection(certCollection, "Certificate Selection",
                    "Please select a local machine certificate.", X509SelectionFlag.SingleSelection, parent);

                if (selectCertCollection.Count == 0)
                {
                    cert = null;
                }
                else
                {

                    cert = selectCertCollection[0];
                }
            }
            return cert;
        }

        /// <summary>
        /// Exported the certificate to a file
        /// </summary>
        /// <param name="cert"></param>
        /// <param name="storePath">Certificated file path</param>
        /// <param name="password">Certificated file password</param>
        /// <returns>
        /// -1:ERROR_CERTUTIL_EXPORT_ERROR
        ///  1:SUCCESS
        /// </returns>
        public static int ExportCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 cert, string storePath, string password)
        {
            // Every path overwrites this value: -1 for a null certificate or for any exception
            // from export or file writing, and 1 after the bytes are written. 0 is therefore never
            // returned.
            int returnVal = 0;
            try
            {
                if (cert == null)
                {
                    returnVal = -1; //ERROR_CERTUTIL_CERT_IS_EMPTY
                }
                else
                {
                    byte[] bsCert = null;
                    // The suffix check is case-sensitive. Only a path ending in lowercase ".pfx"
                    // gets a password-protected PFX export; any other path, including ".PFX", gets
                    // the certificate alone in DER form and the password is not used.
                    if (storePath.EndsWith(".pfx"))
                    {
                        bsCert = cert.Export(X509ContentType.Pfx, password);
                    }
                    else
                    {
                        bsCert = cert.Export(X509ContentType.Cert);
                    }

                    // FileMode.Create replaces any existing file at storePath.
                    FileStream fs = new FileStream(storePath, FileMode.Create, FileAccess.Write);
                    fs.Write(bsCert, 0, bsCert.Length);
                    fs.Close();

                    returnVal = 1;
                }
            }
            catch (Exception)
            {
                returnVal = -1; //ERROR_CERTUTIL_EXPORT_ERROR
            }

            return returnVal;
        }

        /// <summary>
        /// Resource manager chosen by GetLocalMachineCertificate; it stays null until that method
        /// has run once.
        /// </summary>
        public static ResourceManager rm = null;
    }
}
