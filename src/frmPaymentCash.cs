using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneVia
{
    public partial class frmPaymentCash : Form
    {
        private frmMain parent;
        private ushort leaveSeconds;
        private double dInputBillTotal;
        private OnePlus oneplus;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        public frmPaymentCash()
        {
            InitializeComponent();

            // Parenting to pictureBox1 lets the transparent labels show the full-screen
            // background image instead of the form.
            lblLeaveTimer.BackColor = Color.Transparent;
            lblLeaveTimer.Parent = pictureBox1;

            lblNeedMoney.BackColor = Color.Transparent;
            lblNeedMoney.Parent = pictureBox1;

            lblInputMoney.BackColor = Color.Transparent;
            lblInputMoney.Parent = pictureBox1;
        }

        private void frmPaymentCash_Load(object sender, EventArgs e)
        {
            parent = (frmMain)this.MdiParent;

            leaveSeconds = 120;
            lblLeaveTimer.Text = Utilities.GetTimeFormat(leaveSeconds);

            dInputBillTotal = 0;
            // Like frmPayment, the cast drops any fraction of the amount shown.
            lblNeedMoney.Text = ((UInt32)parent.dTotalPrice).ToString();
            lblInputMoney.Text = ((UInt32)dInputBillTotal).ToString();

            oneplus = new OnePlus();
            // The handler is attached before any bill can be accepted.
            oneplus.OnePlusEvent += Oneplus_OnePlusEvent;

            // Each command waits about 1 s for the acceptor's reply.
            if (!oneplus.Connection())
            {
                Utilities.writeLog("오류 : 지폐인식기 연결에 실패하였습니다.");

                oneplus.CloseSerial();
                oneplus = null;

                // This screen is still being shown by ShowChildForm, so the message and the move
                // back to the payment choice run after Load has finished.
                this.BeginInvoke(new MethodInvoker(delegate ()
                {
                    frmMessageBox box = new frmMessageBox("지폐인식기 연결에 실패하였습니다");
                    box.ShowDialog();

                    parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PAYMENT);
                }));
                return;
            }

            oneplus.SetConfig();
            oneplus.SetInputAvailable();

            timer1.Start();
        }

        /// <summary>
        /// OnePlus raises this on the serial thread once a bill has reached the stacker, so the
        /// amount is added on the UI thread.
        /// </summary>
        internal void Oneplus_OnePlusEvent(object sender, EventArgs e)
        {
            OnePlus.OnePlusEventArgs args = (OnePlus.OnePlusEventArgs)e;

            this.BeginInvoke(new MethodInvoker(delegate ()
            {
                // The acceptor is set to null once the screen has moved on, so a late bill does
                // nothing here.
                if (oneplus == null)
                {
                    return;
                }

                dInputBillTotal += args.InputBill;
                lblInputMoney.Text = ((UInt32)dInputBillTotal).ToString();

                if (dInputBillTotal >= parent.dTotalPrice)
                {
                    timer1.Stop();

                    oneplus.ForbidInputAvailable();
                    parent.nPaymentMethod = frmMain.PAYMENT_METHOD.METHOD_CASH;
                    CloseAcceptor();

                    parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_SHOOTING);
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

                if (oneplus != null)
                {
                    oneplus.ClearInput();
                    CloseAcceptor();
                }

                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
        }

        private void CloseAcceptor()
        {
            oneplus.OnePlusEvent -= Oneplus_OnePlusEvent;
            oneplus.CloseSerial();
            oneplus = null;
        }
    }
}
