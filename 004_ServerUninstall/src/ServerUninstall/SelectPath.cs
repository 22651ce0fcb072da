using System;
using System.Windows.Forms;

namespace ServerUninstall
{
    /// <summary>
    /// Asks for the folder of the setup files (NorreZo.dat) for Modify and Repair, starting from
    /// the recorded install source. OK sets ServerInstallation.InstallSource; Cancel leaves it.
    /// </summary>
    public class SelectPath : Form
    {
        private TextBox textBoxPath = new TextBox();
        private Button buttonBrowse = new Button();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();

        public SelectPath()
        {
            Text = "Select the installation files";
            ClientSize = new System.Drawing.Size(420, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            textBoxPath.SetBounds(12, 12, 310, 22);
            textBoxPath.Text = GetParameter.InstallSource();
            buttonBrowse.SetBounds(330, 11, 80, 24);
            buttonBrowse.Text = "Browse...";
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);
            buttonOK.SetBounds(244, 46, 80, 24);
            buttonOK.Text = "OK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.SetBounds(330, 46, 80, 24);
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { textBoxPath, buttonBrowse, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = textBoxPath.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                textBoxPath.Text = dialog.SelectedPath;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ServerInstallation.InstallSource = textBoxPath.Text;
            Close();
        }
    }
}
