using System;
using System.Windows.Forms;

namespace BraneVia
{
    public partial class frmMessageBox : Form
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        /// <summary>
        /// Callers show this with ShowDialog, so the screen behind waits until OK is pressed.
        /// </summary>
        public frmMessageBox(string message)
        {
            InitializeComponent();

            lblMessage.Parent = pictureBox1;
            picOk.Parent = pictureBox1;

            lblMessage.Text = message;
        }

        private void picOk_MouseDown(object sender, MouseEventArgs e)
        {
            picOk.Image = Properties.Resources.ok_s;
        }

        private void picOk_MouseUp(object sender, MouseEventArgs e)
        {
            picOk.Image = Properties.Resources.ok;

            // Setting DialogResult closes a form shown with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
