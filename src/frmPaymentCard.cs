using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneVia
{
    public partial class frmPaymentCard : Form
    {
        private frmMain parent;
        private ushort leaveSeconds;
        private TL3600 tL3600;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        public frmPaymentCard()
        {
            InitializeComponent();

            // Parenting to pictureBox1 lets the transparent labels show the full-screen
            // background image instead of the form.
            lblLeaveTimer.BackColor = Color.Transparent;
            lblLeaveTimer.Parent = pictureBox1;

            lblNeedMoney.BackColor = Color.Transparent;
            lblNeedMoney.Parent = pictureBox1;
        }

        private void frmPaymentCard_Load(object sender, EventArgs e)
        {
            parent = (frmMain)this.MdiParent;

            leaveSeconds = 120;
            lblLeaveTimer.Text = Utilities.GetTimeFormat(leaveSeconds);

            // Like frmPayment, the cast drops any fraction of the amount shown.
            lblNeedMoney.Text = ((UInt32)parent.dTotalPrice).ToString();

            tL3600 = new TL3600(parent.PortOfCardReader);
            tL3600.TL3600Event += TL3600_TL3600Event;
            tL3600.RequestPayment(parent.dTotalPrice);

            timer1.Start();
        }

        /// <summary>
        /// The terminal answers on its own thread, so the result is handled on the UI thread.
        /// BeginInvoke does not wait for it, so the terminal thread is never blocked by this
        /// screen closing.
        /// </summary>
        internal void TL3600_TL3600Event(object sender, EventArgs e)
        {
            TL3600.TL3600EventArgs args = (TL3600.TL3600EventArgs)e;

            this.BeginInvoke(new MethodInvoker(delegate ()
            {
                // The terminal is set to null once the screen has moved on, so a late answer
                // does nothing.
                if (tL3600 == null)
                {
                    return;
                }

                timer1.Stop();
                CloseTerminal();

                if (args.Approved)
                {
                    parent.nPaymentMethod = frmMain.PAYMENT_METHOD.METHOD_CARD;
                    parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_SHOOTING);
                }
                else
                {
                    Utilities.writeLog(String.Format("카드 결제 실패 : {0}", args.Message));

                    frmMessageBox box = new frmMessageBox(args.Message);
                    box.ShowDialog();

                    parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT);
                }
            }));
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            leaveSeconds--;
            lblLeaveTimer.Text = Utilities.GetTimeFormat(leaveSeconds);

            if (leaveSeconds == 0)
            {
                timer1.Stop();

                // The pending request is cancelled so the terminal waits for the next customer.
                if (tL3600 != null)
                {
                    tL3600.RequestWaitForPayment();
                    CloseTerminal();
                }

                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
        }

        private void CloseTerminal()
        {
            tL3600.TL3600Event -= TL3600_TL3600Event;
            tL3600.CloseSerial();
            tL3600 = null;
        }
    }
}
