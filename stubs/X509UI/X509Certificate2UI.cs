// Stand-in for System.Security's X509Certificate2UI, which Mono does not implement: a plain window listing the certificates
// by subject, from which the user picks one (or several) and presses OK.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace System.Security.Cryptography.X509Certificates
{
    public enum X509SelectionFlag
    {
        SingleSelection = 0,
        MultiSelection = 1,
    }

    public static class X509Certificate2UI
    {
        /// <summary>The certificates picked, or an empty collection when the window is closed without OK.</summary>
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title, string message,
            X509SelectionFlag selectionFlag, IntPtr hwndParent)
        {
            using (var form = new CertificateSelection(certificates, title, message, selectionFlag))
            {
                form.ShowDialog();
                return form.Selected;
            }
        }
    }

    class CertificateSelection : Form
    {
        private ListBox certificateList = new ListBox();
        private X509Certificate2Collection certificates;
        public X509Certificate2Collection Selected = new X509Certificate2Collection();

        public CertificateSelection(X509Certificate2Collection certificates, string title, string message, X509SelectionFlag selectionFlag)
        {
            this.certificates = certificates;
            var label = new Label { Text = message, Location = new Point(10, 10), Size = new Size(460, 20) };
            certificateList.Location = new Point(10, 35);
            certificateList.Size = new Size(460, 180);
            certificateList.SelectionMode = selectionFlag == X509SelectionFlag.MultiSelection ? SelectionMode.MultiExtended : SelectionMode.One;
            foreach (X509Certificate2 certificate in certificates)
                certificateList.Items.Add(certificate.Subject + " (" + certificate.Issuer + ", " + certificate.NotAfter.ToShortDateString() + ")");
            var ok = new Button { Text = "OK", Location = new Point(310, 225), Size = new Size(75, 25) };
            var cancel = new Button { Text = "Cancel", Location = new Point(395, 225), Size = new Size(75, 25) };
            ok.Click += new EventHandler(ok_Click);
            cancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { label, certificateList, ok, cancel });
            Text = title;
            Name = "CertificateSelection";
            ClientSize = new Size(480, 260);
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            foreach (int index in certificateList.SelectedIndices)
                Selected.Add(certificates[index]);
            Close();
        }
    }
}
