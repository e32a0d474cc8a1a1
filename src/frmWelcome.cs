using System;
using System.Windows.Forms;

namespace BraneVia
{
    public partial class frmWelcome : Form
    {
        private frmMain parent;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        public frmWelcome()
        {
            InitializeComponent();
        }

        private void frmWelcome_Load(object sender, EventArgs e)
        {
            // The welcome screen is where every timeout returns, so it has no countdown of its
            // own; it waits for a tap.
            parent = (frmMain)this.MdiParent;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            parent.PlayClickSound();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // A tap anywhere on the screen starts a new session.
            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_FRAME_XY);
        }
    }
}
