/*
 * Runs a full-screen kiosk session as one MDI parent form that shows a single child screen at a
 * time, moving through the PHOTO_STATE steps from welcome to print. ShowChildForm is the only way
 * screens change: it closes whatever child is open, records the new state, and builds a fresh
 * child, resetting all per-session values through PropertyInit whenever the welcome screen comes
 * back. The child screens read and write the public properties here (frame, background, print
 * count, payment method, filter, captured Mats, selected indexes, prices), so this form is the
 * shared state of one customer session. The camera controller is registered as an action listener
 * in the constructor, receives a CLOSING command when the form closes, and reports camera events
 * back through Update. A background thread started on Load checks connectivity every half second
 * and logs each failed check.
 */
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;
using Utils;

namespace BraneVia
{
    public partial class frmMain : Form, IObserver
    {
        public const String URLofAPI = "http://203.0.113.10/upload";

        /// <summary>
        /// Several names share a value: FRAME_START and FRAME_6242 are both 0, FRAME_NORMAL_MAX
        /// equals FRAME_6411 (3), and FRAME_CUT_START equals FRAME_6222 (4). So the values run 0 to
        /// 3 for the normal range and 4 to 5 for the slice range, with FRAME_MAX at 6. Because
        /// aliases are the same value, a switch cannot list both names of a pair as separate cases.
        /// </summary>
        public enum PHOTO_FRAMES : ushort
        {
            FRAME_START = 0,
            FRAME_6242 = 0,
            FRAME_6422,     /* 6*4 */
            FRAME_6432,     /* 6*4 */
            FRAME_6411,
            FRAME_NORMAL_MAX = FRAME_6411,

            FRAME_CUT_START, /* slice type */
            FRAME_6222 = FRAME_CUT_START,
            FRAME_6232,
            FRAME_MAX
        };
        /// <summary>
        /// Values run 0 through 11 in declaration order, with STATE_MAX at 12. ShowChildForm has a
        /// case for each of the twelve screens, and STATE_MAX or any out-of-range cast falls to its
        /// default branch, which behaves like STATE_WELCOME.
        /// </summary>
        public enum PHOTO_STATE : ushort
        {
            STATE_WELCOME,
            STATE_FRAME_XY,
            STATE_FRAME,
            STATE_BACKGROUND,
            STATE_PRINT_COUNT,
            STATE_PAYMENT,
            STATE_PAYMENT_CARD,
            STATE_PAYMENT_CASH,
            STATE_SHOOTING,
            STATE_SELECT,
            STATE_FILTER,
            STATE_PRINT,
            STATE_MAX
        };

        public enum BACK_TYPE : ushort
        {
            BACK_CHARACTER = 0,
            BACK_BASIC,
            BACK_EVENT,
            BACK_BTS,
            BACK_WEDDING,
            BACK_MAX,
        };

        /// <summary>
        /// Backed by int rather than ushort so that METHOD_NONE can be -1, the value PropertyInit
        /// uses to mean no method chosen yet; the real methods then count from 0 (card) to 4
        /// (QRIS), and METHOD_MAX is 5.
        /// </summary>
        public enum PAYMENT_METHOD : int
        {
            METHOD_NONE = -1,
            METHOD_CARD = 0,
            METHOD_CASH,
            METHOD_WECHAT,
            METHOD_ALI,
            METHOD_QRIS,
            METHOD_MAX
        };

        /// <summary>
        /// Win32 call that raises or lowers the system cursor display counter by one and returns
        /// the new count; the cursor is shown only while that count is zero or more, so hide and
        /// show calls must be balanced.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int ShowCursor(bool bShow);

        
        /// <summary>
        /// Written by ShowChildForm before the switch, so it always holds the state last requested,
        /// even an out-of-range value that ended up showing the welcome screen.
        /// </summary>
        public PHOTO_STATE PhotoState
        {
            get;
            set;
        }

        /// <summary>
        /// Allocated with four slots in frmMain_Load; -1 marks an unfilled slot, and PropertyInit
        /// puts all four back to -1.
        /// </summary>
        public int[] ArrSelectedIndex;

        //////////////////////////////////////////////////////////////////////////
        // Configuration Variable

        public int nSelectedFrame
        {
            get;
            set;
        }

        public Boolean bFrame2inchCut
        {
            get;
            set;
        }

        /// <summary>
        /// Fixed at six; SubMat is sized from ShootingCount, and PropertyInit clears exactly six
        /// entries, so both must change together if this does.
        /// </summary>
        private const UInt32 nShootingCount = 6;
        public UInt32 ShootingCount { get => nShootingCount; }

        private string strPortOfCashDetector;
        /// <summary>
        /// The getter re-reads AppConfig on every access and overwrites the backing field, so the
        /// field only mirrors the last value read or written; the setter stores to both.
        /// </summary>
        public string PortOfCashDetector
        {

            get
            {
                strPortOfCashDetector = AppConfig.getPortOfCashDetector();
                return strPortOfCashDetector;
            }
            set
            {
                strPortOfCashDetector = value;
                AppConfig.setPortOfCashDetector(value);
            }
        }

        private string strPortOfCardReader;
        /// <summary>
        /// Same pattern as PortOfCashDetector: each get goes back to AppConfig, and each set
        /// persists the value there.
        /// </summary>
        public string PortOfCardReader
        {
            get
            {
                strPortOfCardReader = AppConfig.getPortOfCardReader();
                return strPortOfCardReader;
            }
            set
            {
                strPortOfCardReader = value;
                AppConfig.setPortOfCardReader(value);
            }
        }

        public char chPictureDirection
        {
            get;
            set;
        }

        public char chSubframeDirection
        {
            get;
            set;
        }

        public UInt16 nBackgroundImgIndex
        {
            get;
            set;
        }
        public BACK_TYPE nBackgroundType
        {
            get;
            set;
        }
        public String strBackgroundImgFile
        {
            get;
            set;
        }
        public String strBackgroundCutImgFile
        {
            get;
            set;
        }

        public UInt16 nPrintCount
        {
            get;
            set;
        }
        public int nRemainCount
        {
            get;
            set;
        }

        public PAYMENT_METHOD nPaymentMethod
        {
            get;
            set;
        }

        public UInt16 nFilterIndex
        {
            get;
            set;
        }
        public UInt16 nShotAgainFlag
        {
            get;
            set;
        }

        // Total Price
        private double nCutUnitPrice = 5000;
        /// <summary>
        /// The three prices have no setter and are only assigned by their field initializers, so
        /// these constants can change only in code.
        /// </summary>
        public double CutUnitPrice
        {
            get => nCutUnitPrice;
        }

        private double nUnitPrice = 5000;
        public double UnitPrice
        {
            get => nUnitPrice;
        }

        private double nAddPrice = 2000;
        public double AddPrice
        {
            get => nAddPrice;
        }
        public double dTotalPrice
        {
            get;
            set;
        }
        public double dRealTotalPrice
        {
            get;
            set;
        }
        public string strFrameCode
        {
            get;
            set;
        }
        public string strEquipmentID
        {
            get;
            set;
        }
        public string strBrandCode
        {
            get;
            set;
        }
        public int NATIONAL_INDEX = 0;
        /// <summary>
        /// Holds the background thread running ThreadProc; it is created in frmMain_Load.
        /// </summary>
        private Thread monitorThread = null;
        /// <summary>
        /// Created in the constructor, before Load starts the monitor thread, because ThreadProc
        /// calls server.IsInternetConnected() from its first pass.
        /// </summary>
        public Server server = null;

        // Sub Material views
        public Mat[] SubMat
        {
            get;
            set;
        }

        public string BackgroundPath => strBackgroundPath;
        private string strBackgroundPath = "smallbean";

        public string strPrintingFile
        {
            get;
            set;
        }

        // Event Source
        private ActionSource _actionSource = new ActionSource();

        /// <summary>
        /// Keeps every listener added to _actionSource so that frmMain_FormClosing can remove
        /// exactly the same ones it registered.
        /// </summary>
        private List<ActionListener> _actionListenerList = new List<ActionListener>();

        //////////////////////////////////////////////////////////////////////////
        private frmWelcome dlgWelcome = null;
        /// <summary>
        /// Exactly one of these child-form fields is normally non-null: CloseAllForm closes each
        /// open one and sets it to null, and ShowChildForm then assigns only the field for the new
        /// state.
        /// </summary>
        private frmFrame dlgFrame = null;
        private frmFrameXY dlgFrameXY = null;
        private frmBackground dlgBackground = null;
        private frmPrintCount dlgPrintCount = null;
        private frmPayment dlgPayment = null;
        private frmPaymentCard dlgPaymentCard = null;
        private frmPaymentCash dlgPaymentCash = null;
        private frmShooting dlgShooting = null;
        private frmSelect dlgSelect = null;
        private frmFilter dlgFilter = null;
        private frmPrintPreview dlgPrintPreview = null;
        private frmPrint dlgPrint = null;

        private CameraController _controller;
        private IObserver formAs;

        private Form _remoteCapture = null;

        /// <summary>
        /// InitializeComponent runs before anything else so the form's properties and event
        /// handlers are in place. The controller is cast to ActionListener, so a controller that
        /// does not implement it throws InvalidCastException here. Setting PhotoState to
        /// STATE_WELCOME makes the first ShowChildForm call in frmMain_Load open the welcome
        /// screen.
        /// </summary>
        public frmMain(ref CameraController controller)
        {
            this.formAs = this;
            this.InitializeComponent();

            this.strBrandCode = "001"; // With the country code
            // ConfigurationManager.AppSettings returns null when the key is absent, so
            // strEquipmentID may be null.
            this.strEquipmentID = ConfigurationManager.AppSettings["EQUIPMENT_ID"];
            this._controller = controller;

            // Listeners to Controller
            this._actionListenerList.Add((ActionListener)this._controller);
            // The lambda parameter is passed by ref to AddActionListener as its signature
            // requires; each listener in the list is registered once.
            this._actionListenerList.ForEach(actionListener =>
                                             this._actionSource.AddActionListener(ref actionListener)
            );

            PhotoState = PHOTO_STATE.STATE_WELCOME;

            server = new Server();
        }

        /// <summary>
        /// The order matters: OpenCV native libraries are loaded first, then SubMat and
        /// ArrSelectedIndex are allocated, because ShowChildForm on the welcome state calls
        /// PropertyInit, which writes into both arrays and would throw on null arrays. The monitor
        /// thread starts last, once the first screen is showing.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            NativeLibraries.LoadOpenCv();

            SubMat = new Mat[ShootingCount];  /* capture file offset */
            ArrSelectedIndex = new int[4] { -1, -1, -1, -1 } ; /* selected image index : 0~3 */

            ShowChildForm(PhotoState);

            // IsBackground = true lets the process exit while ThreadProc is still in its endless
            // loop.
            monitorThread = new Thread(ThreadProc) { IsBackground = true };
            monitorThread.Start();
        }

        /// <summary>
        /// Checks every child field in turn, since it does not rely on knowing which screen is
        /// open. Each Close is routed through Invoke when the child reports InvokeRequired; Invoke
        /// waits for the close to finish, so the field is set to null only after the form is
        /// closed. Nulling the field is what lets ShowChildForm treat a non-null field as an open
        /// screen.
        /// </summary>
        private void CloseAllForm()
        {
            if (dlgWelcome != null)
            {
                if (dlgWelcome.InvokeRequired)
                {
                    dlgWelcome.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgWelcome.Close();
                    }));
                }
                else
                {
                    dlgWelcome.Close();
                }
                dlgWelcome = null;
            }
            if (dlgFrame != null)
            {
                if (dlgFrame.InvokeRequired)
                {
                    dlgFrame.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgFrame.Close();
                    }));
                }
                else
                {
                    dlgFrame.Close();
                }
                dlgFrame = null;
            }
            if (dlgFrameXY != null)
            {
                if (dlgFrameXY.InvokeRequired)
                {
                    dlgFrameXY.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgFrameXY.Close();
                    }));
                }
                else
                {
                    dlgFrameXY.Close();
                }
                dlgFrameXY = null;
            }
            if (dlgBackground != null)
            {
                if (dlgBackground.InvokeRequired)
                {
                    dlgBackground.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgBackground.Close();
                    }));
                }
                else
                {
                    dlgBackground.Close();
                }
                dlgBackground = null;
            }
            if (dlgPrintCount != null)
            {
                if (dlgPrintCount.InvokeRequired)
                {
                    dlgPrintCount.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgPrintCount.Close();
                    }));
                }
                else
                {
                    dlgPrintCount.Close();
                }
                dlgPrintCount = null;
            }
            if (dlgPayment != null)
            {
                if (dlgPayment.InvokeRequired)
                {
                    dlgPayment.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgPayment.Close();
                    }));
                }
                else
                {
                    dlgPayment.Close();
                }
                dlgPayment = null;
            }
            if (dlgPaymentCard != null)
            {
                if (dlgPaymentCard.InvokeRequired)
                {
                    dlgPaymentCard.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgPaymentCard.Close();
                    }));
                }
                else
                {
                    dlgPaymentCard.Close();
                }
                dlgPaymentCard = null;
            }
            if (dlgPaymentCash != null)
            {
                if (dlgPaymentCash.InvokeRequired)
                {
                    dlgPaymentCash.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgPaymentCash.Close();
                    }));
                }
                else
                {
                    dlgPaymentCash.Close();
                }
                dlgPaymentCash = null;
            }
            if (dlgShooting != null)
            {
                if (dlgShooting.InvokeRequired)
                {
                    dlgShooting.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgShooting.Close();
                    }));
                }
                else
                {
                    dlgShooting.Close();
                }
                dlgShooting = null;
            }
            if (dlgSelect != null)
            {
                if (dlgSelect.InvokeRequired)
                {
                    dlgSelect.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgSelect.Close();
                    }));
                }
                else
                {
                    dlgSelect.Close();
                }
                dlgSelect = null;
            }
            if (dlgFilter != null)
            {
                if (dlgFilter.InvokeRequired)
                {
                    dlgFilter.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgFilter.Close();
                    }));
                }
                else
                {
                    dlgFilter.Close();
                }
                dlgFilter = null;
            }
            if (dlgPrintPreview != null)
            {
                if (dlgPrintPreview.InvokeRequired)
                {
                    dlgPrintPreview.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgPrintPreview.Close();
                    }));
                }
                else
                {
                    dlgPrintPreview.Close();
                }
                dlgPrintPreview = null;
            }
            if (dlgPrint != null)
            {
                if (dlgPrint.InvokeRequired)
                {
                    dlgPrint.Invoke(new MethodInvoker(delegate ()
                    {
                        dlgPrint.Close();
                    }));
                }
                else
                {
                    dlgPrint.Close();
                }
                dlgPrint = null;
            }
        }

        /// <summary>
        /// Each call builds a new instance of the child form, so no screen keeps its controls or
        /// local state between visits; anything a later screen needs must be stored in this form's
        /// properties first. Every branch sets MdiParent and DockStyle.Fill before Show so the
        /// child fills the borderless full-screen parent.
        /// </summary>
        public void ShowChildForm(PHOTO_STATE photo_state)
        {
            CloseAllForm();
            PhotoState = photo_state;

            switch (PhotoState)
            {
                case PHOTO_STATE.STATE_WELCOME:
                    {
                        // The session reset happens only on returning to welcome (and in the
                        // default branch), so values picked on the frame, background and payment
                        // screens survive all the forward steps until the next welcome.
                        PropertyInit();

                        dlgWelcome = new frmWelcome();
                        dlgWelcome.MdiParent = this;
                        dlgWelcome.Dock = DockStyle.Fill;

                        if (dlgWelcome.InvokeRequired)
                        {
                            dlgWelcome.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgWelcome.Show();
                            }));
                        }
                        else
                        {
                            dlgWelcome.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_FRAME:
                    {
                        dlgFrame = new frmFrame();
                        dlgFrame.MdiParent = this;
                        dlgFrame.Dock = DockStyle.Fill;
                        if (dlgFrame.InvokeRequired)
                        {
                            dlgFrame.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgFrame.Show();
                            }));
                        }
                        else
                        {
                            dlgFrame.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_FRAME_XY:
                    {
                        dlgFrameXY = new frmFrameXY();
                        dlgFrameXY.MdiParent = this;
                        dlgFrameXY.Dock = DockStyle.Fill;
                        if (dlgFrameXY.InvokeRequired)
                        {
                            dlgFrameXY.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgFrameXY.Show();
                            }));
                        }
                        else
                        {
                            dlgFrameXY.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_BACKGROUND:
                    {
                        dlgBackground = new frmBackground();
                        dlgBackground.MdiParent = this;
                        dlgBackground.Dock = DockStyle.Fill;
                        if (dlgBackground.InvokeRequired)
                        {
                            dlgBackground.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgBackground.Show();
                            }));
                        }
                        else
                        {
                            dlgBackground.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_PRINT_COUNT:
                    {
                        dlgPrintCount = new frmPrintCount();
                        dlgPrintCount.MdiParent = this;
                        dlgPrintCount.Dock = DockStyle.Fill;
                        if (dlgPrintCount.InvokeRequired)
                        {
                            dlgPrintCount.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgPrintCount.Show();
                            }));
                        }
                        else
                        {
                            dlgPrintCount.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_PAYMENT:
                    {
                        dlgPayment = new frmPayment();
                        dlgPayment.MdiParent = this;
                        dlgPayment.Dock = DockStyle.Fill;
                        if (dlgPayment.InvokeRequired)
                        {
                            dlgPayment.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgPayment.Show();
                            }));
                        }
                        else
                        {
                            dlgPayment.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_PAYMENT_CARD:
                    {
                        dlgPaymentCard = new frmPaymentCard();
                        dlgPaymentCard.MdiParent = this;
                        dlgPaymentCard.Dock = DockStyle.Fill;
                        if (dlgPaymentCard.InvokeRequired)
                        {
                            dlgPaymentCard.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgPaymentCard.Show();
                            }));
                        }
                        else
                        {
                            dlgPaymentCard.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_PAYMENT_CASH:
                    {
                        dlgPaymentCash = new frmPaymentCash();
                        dlgPaymentCash.MdiParent = this;
                        dlgPaymentCash.Dock = DockStyle.Fill;
                        if (dlgPaymentCash.InvokeRequired)
                        {
                            dlgPaymentCash.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgPaymentCash.Show();
                            }));
                        }
                        else
                        {
                            dlgPaymentCash.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_SHOOTING:
                    {
                        // The shooting screen is the only child given the camera controller and
                        // the action source, both passed by ref.
                        dlgShooting = new frmShooting(ref _controller, ref _actionSource);
                        dlgShooting.MdiParent = this;
                        dlgShooting.Dock = DockStyle.Fill;
                        if (dlgShooting.InvokeRequired)
                        {
                            dlgShooting.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgShooting.Show();
                            }));
                        }
                        else
                        {
                            dlgShooting.Show();
                        }
                    }
                    break;
                case PHOTO_STATE.STATE_SELECT:
                    {
                        dlgSelect = new frmSelect();
                        dlgSelect.MdiParent = this;
                        dlgSelect.Dock = DockStyle.Fill;
                        if (dlgSelect.InvokeRequired)
                        {
                            dlgSelect.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgSelect.Show();
                            }));
                        }
                        else
                        {
                            dlgSelect.Show();
                        }
                    }
                    break;

                case PHOTO_STATE.STATE_FILTER:
                    {
                        dlgFilter = new frmFilter();
                        dlgFilter.MdiParent = this;
                        dlgFilter.Dock = DockStyle.Fill;
                        if (dlgFilter.InvokeRequired)
                        {
                            dlgFilter.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgFilter.Show();
                            }));
                        }
                        else
                        {
                            dlgFilter.Show();
                        }
                    }
                    break;

                case PHOTO_STATE.STATE_PRINT:
                    {
                        dlgPrint = new frmPrint();
                        dlgPrint.MdiParent = this;
                        dlgPrint.Dock = DockStyle.Fill;
                        if (dlgPrint.InvokeRequired)
                        {
                            dlgPrint.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgPrint.Show();
                            }));
                        }
                        else
                        {
                            dlgPrint.Show();
                        }
                    }
                    break;

                // Reached for STATE_MAX or any value outside the declared states; it resets the
                // session and shows the welcome screen, while PhotoState keeps the value passed
                // in.
                default:
                    {
                        PropertyInit();

                        dlgWelcome = new frmWelcome();
                        dlgWelcome.MdiParent = this;
                        dlgWelcome.Dock = DockStyle.Fill;

                        if (dlgWelcome.InvokeRequired)
                        {
                            dlgWelcome.Invoke(new MethodInvoker(delegate ()
                            {
                                dlgWelcome.Show();
                            }));
                        }
                        else
                        {
                            dlgWelcome.Show();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Puts the per-session values back to their starting state: no frame (-1), one print, the
        /// first background of the character type, no payment method (-1), filter 0 and a zero
        /// total. It clears SubMat entries 0 to 5 and ArrSelectedIndex entries 0 to 3 by index, so
        /// both arrays must already exist with at least six and four slots, which frmMain_Load
        /// ensures before the first call.
        /// </summary>
        private void PropertyInit()
        {
            chPictureDirection = '\0';
            nSelectedFrame = -1;
            bFrame2inchCut = false;

            nPrintCount = 1;
            nRemainCount = 0;

            nBackgroundImgIndex = 0;
            nBackgroundType = BACK_TYPE.BACK_CHARACTER;
            strBackgroundImgFile = string.Empty;
            strBackgroundCutImgFile = string.Empty;

            nPaymentMethod = PAYMENT_METHOD.METHOD_NONE;
            nFilterIndex = 0;
            nShotAgainFlag = 0;
            dTotalPrice = 0;

            strFrameCode = string.Empty;

            // Setting the slots to null drops the references to the captured Mats.
            SubMat[0] = null;
            SubMat[1] = null;
            SubMat[2] = null;
            SubMat[3] = null;
            SubMat[4] = null;
            SubMat[5] = null;

            ArrSelectedIndex[0] = -1;
            ArrSelectedIndex[1] = -1;
            ArrSelectedIndex[2] = -1;
            ArrSelectedIndex[3] = -1;

            strPrintingFile = string.Empty;
        }

        /// <summary>
        /// Observer callback for camera events; only PROPERTY_CHANGED and SHUT_DOWN are matched,
        /// and every other event type is ignored.
        /// </summary>
        public void Update(Observable from, CameraEvent e)
        {
            switch (e.GetEventType())
            {
                case CameraEvent.Type.PROPERTY_CHANGED:
                    if (_remoteCapture != null)
                    {
                        double eArg = (int)e.GetArg();
                    }
                    break;

                // On camera shutdown the user is told, the remote capture form is closed and
                // disposed if it exists and is not already disposed, and then this form closes,
                // which runs frmMain_FormClosing and sends CLOSING to the controller.
                case CameraEvent.Type.SHUT_DOWN:
                    {
                        MessageBox.Show("Camera is disconnected");
                        if (_remoteCapture != null && !_remoteCapture.IsDisposed)
                        {
                            _remoteCapture.Close();
                            _remoteCapture.Dispose();
                        }
                        this.Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// CLOSING is fired before the listeners are removed; doing it in the other order would
        /// leave the controller with no CLOSING notice.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            this._actionSource.FireEvent(ActionEvent.Command.CLOSING, IntPtr.Zero);

            this._actionListenerList.ForEach(actionListener =>
                                       this._actionSource.RemoveActionListener(ref actionListener));
        }

        /// <summary>
        /// Declared async void, so callers cannot await it and it returns as soon as the task is
        /// started. SoundPlayer.Play throws if the file is missing or not a valid wave file;
        /// because that call runs inside Task.Run and is awaited within the try, such an error is
        /// caught here and logged instead of being lost.
        /// </summary>
        public async void PlayClickSound()
        {
            try
            {
                // Relative path, so it resolves against the process's current working directory.
                String strPlayFile = "./sound/1_Liquid Water Drop 05.wav";
                System.Media.SoundPlayer simpleSound = new System.Media.SoundPlayer(strPlayFile);
                await Task.Run(() => simpleSound.Play());
            }
            catch (Exception ex)
            {
                Program.WriteLog(ex.Message);
            }
        }

        /// <summary>
        /// Polls connectivity every 500 ms for the life of the process and writes a log entry on
        /// each failed check, so an outage lasting ten seconds produces about twenty entries. The
        /// loop has no exit condition; the catch handles ThreadAbortException and logs its message,
        /// which ends the thread.
        /// </summary>
        void ThreadProc()
        {
            try
            {
                while (true)
                {
                    if (!server.IsInternetConnected())
                    {
                        Utilities.writeLog("오류 : 인터넷 연결이 끊겼습니다.");
                    }
                    Thread.Sleep(500);
                }
            }
            catch (ThreadAbortException ex)
            {
                Utilities.writeLog(String.Format("오류(ThreadProc) : {0}", ex.Message));
            }
        }
    }
}
