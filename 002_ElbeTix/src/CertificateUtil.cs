/*
 * Finds certificates in the local machine's personal store whose subject contains this computer's
 * name, lets the user pick one in a Windows dialog, and writes a certificate to disk.
 * GetLocalCertificates returns the store contents, and ParseCertificateFromLocal filters them with
 * one test for server use (an exportable private key) and another for client use (a digit pattern
 * in one extension). GetLocalMachineCertificate shows that filtered list in a selection dialog, or
 * shows a warning when it is empty. ExportCertificate takes any certificate and chooses PFX or DER
 * output from the file extension.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO;
namespace ElbeTix
{
    /// <summary>
    /// Every method is static, and the store is opened again on each lookup.
    /// </summary>
    public class CertificateUtil
    {
         #region get local machine certificate
        /// <summary>
        /// get local machine store
        /// </summary>
        public static X509Certificate2Collection GetLocalCertificates()
        {
            // OpenExistingOnly makes Open fail rather than create the store when it is absent, and
            // that exception is not caught here.
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.OpenExistingOnly);
            return store.Certificates;
        }
        /// <summary>
        /// find certificates according to current machine name.
        /// </summary>
        /// <param name="isServer"></param>
        public static X509Certificate2Collection ParseCertificateFromLocal(bool isServer)
        {
            string machineName = Environment.MachineName.ToLower();
            X509Certificate2Collection certColl = GetLocalCertificates();
            X509Certificate2Collection matchCertColl = new X509Certificate2Collection();
            foreach (X509Certificate2 cert in certColl)
            {
                // This is a case-insensitive substring test, so a host named "SRV1" also matches a
                // subject "CN=SRV10".
                if (cert.Subject.IndexOf(machineName, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // is the subject contains the host name
                    if ((cert.Verify()))
                    {
                        // Only certificates whose chain passes cert.Verify() get here. A server
                        // certificate must also have a private key whose private parameters can be
                        // exported.
                        if (isServer)
                        {
                            try
                            {
                                // ToXmlString(true) is called only as a test. It throws when
                                // PrivateKey is null or cannot be exported, and the empty catch
                                // then drops the certificate without notice.
                                cert.PrivateKey.ToXmlString(true);
                                matchCertColl.Add(cert);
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
                                string s = "";
                                // Each byte is appended as decimal text with no separator, so
                                // bytes {6, 10, 43} become "61043". Bytes {61, 0, 43} give the
                                // same string, so a match does not depend on where the byte
                                // boundaries fall.
                                foreach (byte i in raw)
                                {
                                    s += i.ToString();
                                }
                                if (s.Contains("155731"))
                                {
                                    matchCertColl.Add(cert);
                                }
                            }

                        }
                    }
                }
            }
            // Returns an empty collection, not null, when nothing matches.
            return matchCertColl;

        }
        /// <summary>
        /// Returns the certificate the user picks, or null when none qualify or the dialog is
        /// cancelled. parent is the window handle that owns the dialog.
        /// </summary>
        public static X509Certificate2 GetLocalMachineCertificate(bool isServer,IntPtr parent)
        {
            X509Certificate2Collection certColl = CertificateUtil.ParseCertificateFromLocal(isServer);

            X509Certificate2 cert = null;
            if (((certColl == null) || (certColl.Count <= 0)))
            {
                string msg = String.Empty;
                string caption = "Could not find a matched certificate.";
                // The message text depends on isServer. Either way the user sees a modal warning
                // and the method returns null.
                if (isServer)
                    msg = "The certificate must satisfy the following" + " conditions:\n\r" +
                          "1. The subject name in the certificate " + " must be a local computer name.\n\r" +
                          "2. The certificate must be in the local computer certificate store.\n\r" +
                          "3. The private key can be exported.";
                else
                    msg = "The certificate must satisfy the following" + " conditions:\n\r" +
                          "1. The subject name in a certificate" + " must be a local computer name.\n\r" +
                          "2. The certificate must be in the local computer certificate store.\n\r" +
                          "3. The certificate model should be web server.";
                MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cert = null;
            }
            else
            {
                // SingleSelection limits the result to one item when a certificate is chosen, and
                // no items when the dialog is cancelled.
                X509Certificate2Collection col = X509Certificate2UI.SelectFromCollection(certColl,
                                                "Certificate Selection",
                                                "Please select a local machine certificate.",
                                                X509SelectionFlag.SingleSelection,parent);
                if (col.Count == 0)
                {
                    cert = null;
                }
                else
                {
                    cert = col[0];
                }
            }

            return cert;

        }
        #endregion
        #region save X509certificate
        /// <summary>
        /// save file onto disk.
        /// </summary>
        /// <returns>1 success,0 fail, -1 error</returns>
        public static int ExportCertificate(X509Certificate2 cert, string storePath, string password)
        {
            // Every path sets result to 1 or -1. A null certificate gives -1, any exception gives
            // -1 after its message is shown, and 1 is returned after the bytes are written.
            int result = 0;
            try
            {
                if (cert == null)
                    result = -1;
                else
                {
                    // The extension test is case-sensitive. "a.pfx" exports PFX protected by
                    // password, while "a.PFX" or "a.cer" export only the certificate without its
                    // private key, and password is then ignored.
                    byte[] data = null;
                    // if storePath end with ".pfx", then export as pfx
                    // if end with ".cer", then export as cer
                    if (storePath.EndsWith(".pfx"))
                        data = cert.Export(X509ContentType.Pfx, password);
                    else
                        data = cert.Export(X509ContentType.Cert);
                    // FileMode.Create overwrites any existing file at storePath.
                    FileStream rightWrsprm = new FileStream(storePath,
                                                         FileMode.Create,
                                                         FileAccess.Write);
                    rightWrsprm.Write(data, 0, data.Length);
                    rightWrsprm.Close();
                    result = 1;
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                result = -1;
            }
            return result;
        }
        #endregion
    }
}
