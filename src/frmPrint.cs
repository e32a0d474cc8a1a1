/*
 * Finishes a photo session. When shown, it writes the frame from frmSelect to a dated JPEG,
 * prepares PrnSet, starts printing through printDocument1, posts the sale to the server and shows
 * a QR code for the uploaded file. pd_PrintPage reads that same file back, so ImgSave must run
 * before printing starts. A one-second timer then polls printer 0 through PrinterCheck. Once it
 * reports OK and at least fifteen ticks have passed, the MDI parent is told to show the welcome
 * state. Load must run before Shown, since it sets parent and creates the timer.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing;
using System.Threading.Tasks;
using System.Drawing.Printing;
using System.Management;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System.IO;

namespace BraneVia
{
    public partial class frmPrint : Form
    {
        //------------------------------------------------
        // 변수
        //------------------------------------------------
        frmMain parent;
        /// <summary>
        /// The per-printer arrays are indexed like PrinterName. PortNum starts at 0, which
        /// PrinterCheck reports as offline until Printer_Init sets it.
        /// </summary>
        public frmPrint()
        {
            InitializeComponent();

            PrinterName = new string[PRINTER_NUM] { "DS-RX1", "DS-RX1_2", "DS-RX1_3", "DS-RX1_4" };
            count = new int[PRINTER_NUM];
            count_ap = new int[PRINTER_NUM];
            PortNum = 0;
            time = new int[PRINTER_NUM];
            time_tmp = new DateTime[PRINTER_NUM];

        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // Adds WS_EX_COMPOSITED, so Windows paints the form and its children
                // double-buffered, which keeps the full-screen picture from flickering as it
                // redraws.
                createParams.ExStyle = createParams.ExStyle | 0x02000000;
                return createParams;
            }
        }

        private void frmPrint_Load(object sender, EventArgs e)
        {
            // The cast assumes the form is an MDI child of frmMain; otherwise parent is null and
            // Shown fails on its first use of it.
            parent = (frmMain)MdiParent;

            // Created here but started only in Shown; with Interval 1000, each tick is one
            // waitTime step.
            timer = new Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Elapsed);
        }

        /// <summary>
        /// Ticks since Shown, reset there; timer_Elapsed needs 15 before it leaves.
        /// </summary>
        private ushort waitTime = 0;
        private Timer timer = null;

        private void frmPrint_Shown(object sender, EventArgs e)
        {
            // Printer_Init is async void. Its PrnSet values and PortNum are in place when it
            // returns, since its only await is its last step, but ExDevModeTopSearch may still be
            // running when DoPrint begins.
            Printer_Init();

            waitTime = 0;

            // The file must exist before DoPrint, because pd_PrintPage loads the photo from
            // strSavedFileName, not from image.
            image = frmSelect.frame;
            strSavedFileName = ImgSave(image);

            PrnSet.Cut2inch = parent.bFrame2inchCut ? (short)1 : (short)0;
            PrnSet.Copies = parent.nPrintCount;

            // DoPrint is async void; the call returns before the job is spooled, and DoPrint logs
            // what printing throws.
            DoPrint(parent.nPrintCount);
            
            timer.Start();

            //------------------------------
            // 판매정보 저장
            //------------------------------
            InsertSalesInfo();

            //-------------------------
            // 사진 URL
            //-------------------------
            string fileURL = "";
            
            // UploadFile runs on the UI thread, so this handler blocks until the upload ends. The
            // QR code is set only when the upload succeeds, and an empty URL still yields no
            // image.
            if (parent.server.UploadFile(strSavedFileName, out fileURL))
            {
                picQR.BackgroundImage = GetQRCode(fileURL);
            }
            else
            {
                picQR.Image = null;
            }
        }


        public Image GetQRCode(string URL)
        {
            // The URL is trimmed first, so one made only of spaces also gives null.
            string strQRCodeMsg = URL.Trim();

            if (strQRCodeMsg == String.Empty)
            {
                return null;
            }

            // Uses byte mode, scale 4, fixed version 7 and error correction level H. The fixed
            // version caps how much text fits, and any Encode failure is logged and gives null.
            ThoughtWorks.QRCode.Codec.QRCodeEncoder encoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            encoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            encoder.QRCodeScale = 4;
            encoder.QRCodeVersion = 7;
            encoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.H;

            try
            {
                return encoder.Encode(strQRCodeMsg);
            }
            catch(Exception ex)
            {
                Utilities.writeLog(string.Format("오류(GetQRCode({0})) : {1}", URL, ex.Message));
            }

            return null;
        }

        private string ImgSave(Mat mat)
        {
            // Example: a save at 14:03:07 goes to ./results/<yyyyMMdd>/140307.jpg, so two saves in
            // the same second get the same path.
            string strYMDFolder = DateTime.Now.ToString("yyyyMMdd");
            string strYMDPath = Path.Combine("./results/" + strYMDFolder);
            string strImgFileName = DateTime.Now.ToString("HHmmss") + ".jpg";
            string strSavedImgPath = Path.Combine(strYMDPath, strImgFileName);

            Directory.CreateDirectory(strYMDPath);
            // Writes the image field; CreateDirectory does nothing when the folder already exists.
            image.ImWrite(strSavedImgPath);

            return strSavedImgPath;
        }

        private async void InsertSalesInfo()
        {
            try
            {
                // Values 0 to 4 pick a code. Anything negative, or 5 and up, is forced to 5 (the
                // last entry) and logged, so every index used below is in range.
                string[] payMethod = { "METHOD_001", "METHOD_002", "METHOD_003", "METHOD_004", "METHOD_005", "METHOD_UNKNOWN" };
                int nPaymentMethod = (int)parent.nPaymentMethod;

                if ((nPaymentMethod >= 5) || (nPaymentMethod < 0))
                {
                    nPaymentMethod = 5;
                    Utilities.writeLog("오류(InsertSalesInfo) : 결제방법이 선택되지 않았습니다.");
                }

                // The post runs on a pool thread that reads parent's fields there. Awaiting it
                // brings any exception it throws back into the catch below, which logs it, since
                // nothing awaits this async void method.
                await Task.Run(() =>
                {
                    SalesInfo salesInfo = new SalesInfo();

                    salesInfo.equipment_id = parent.strEquipmentID;
                    salesInfo.frame_code = parent.strFrameCode;
                    // Split always gives at least one element, so the last one is the file name.
                    // On Windows 'C:\bg\a.png' yields 'a.png', and a path with no separator is
                    // kept whole.
                    string[] tmp = parent.strBackgroundImgFile.Split(Path.DirectorySeparatorChar);
                    salesInfo.background_file = tmp[tmp.Length == 0 ? 0 : tmp.Length - 1];
                    salesInfo.brand_code = parent.strBrandCode;
                    salesInfo.payment_method = nPaymentMethod == -1 ? "MOTHOD_000" : payMethod[nPaymentMethod];
                    salesInfo.print_count = parent.nPrintCount;
                    // The 2-inch cut setting picks which unit price is reported.
                    salesInfo.unit_price = parent.bFrame2inchCut ? parent.CutUnitPrice : parent.UnitPrice;
                    salesInfo.total_price = parent.dTotalPrice;
                    salesInfo.real_price = parent.dRealTotalPrice;
                    salesInfo.sale_local_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                    // On a failed post, every field sent is written to the log along with the
                    // error.
                    if (!parent.server.postSalesInfo(salesInfo))
                    {
                        Utilities.writeLog(string.Format("salesInfo : {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}",
                            salesInfo.equipment_id, salesInfo.frame_code, salesInfo.background_file, salesInfo.brand_code, 
                            salesInfo.payment_method, salesInfo.print_count, salesInfo.unit_price, salesInfo.total_price,
                            salesInfo.real_price, salesInfo.sale_local_time));
                        Utilities.writeLog("오류(InsertSalesInfo) : 판매정보 입력에 실패하였습니다.");
                    }
                });
            }
            catch(System.Exception ex)
            {
                Utilities.writeLog(string.Format("오류(InsertSalesInfo) : {0}", ex.Message));
            }
        }

        private async void Printer_Init()
        {            
            // Only the first name in PrinterName is set up, matching timer_Elapsed's check of
            // index 0.
            Devmode1.PrinterName = "DS-RX1";

            string strPortName = GetPortName(Devmode1.PrinterName);
            // GetPortName returns 'OFF LINE' when nothing matches, so this return is taken only
            // for a null or empty PortName; PortNum then stays 0 and PrnSet is left untouched.
            if (string.IsNullOrEmpty(strPortName))
            {
                return;
            }

            // A PortNum above 0 is what PrinterCheck takes as online.
            PortNum = DnpPrinter.PortInitialize(strPortName);

            PrnSet.Orientation = 1;
            PrnSet.Border = 0;
            PrnSet.Sharpness = 2;
            PrnSet.PrintQuality = 2;
            PrnSet.OvercoatFinish = 0;
            PrnSet.PrintRetry = 0;
            PrnSet.ICMMethod = 1;
            PrnSet.ColorAdjustment = 2;

            await Task.Run(() => Devmode1.ExDevModeTopSearch());
        }

        private bool PrinterSearch(string strPrinterDeviceName)
        {
            int i;

            // True if the name is one of the four in PrinterName; the comparison is exact and
            // case-sensitive.
            for (i = 0; i <= (PRINTER_NUM - 1); i++)
            {
                if (PrinterName[i] == strPrinterDeviceName)
                {
                    return true;
                }
            }
            return false;
        }

        public static string GetPortName(string strPrinterDeviceName)
        {
            string Port = "OFF LINE";
            string DName;

            // Backslashes and single quotes are escaped for the WQL string literal. LIKE '%name'
            // matches any printer whose name ends with the given name, so 'DS-RX1' finds 'DS-RX1'
            // but not 'DS-RX1_2'. A null name becomes an empty one, which matches every printer.
            DName = (strPrinterDeviceName ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            using ManagementObjectSearcher Searcher = new ManagementObjectSearcher("Select * from Win32_Printer WHERE Name LIKE '%" + DName + "'");
            using ManagementObjectCollection Printers = Searcher.Get();

            // With several matches, the loop keeps the port of the last one WMI returns.
            foreach (ManagementObject result in Printers)
            {
                string device = (string)result.GetPropertyValue("Name");

                Port = (string)result.GetPropertyValue("PortName");
                result.Dispose();
            }
            return (Port);
        }

        private async void DoPrint(int Quantity)
        {
            int i;

            for (i = 0; i < printDocument1.PrinterSettings.PaperSizes.Count; i++)
            {
                string strPaperSize = printDocument1.PrinterSettings.PaperSizes[i].ToString();
            }

            PrnSet.PaperSize = 139;
            PrnSet.PrintQuality = 2;
            PrnSet.YResolution = 600;

            // Copies and the cut flag are set again from parent, with the same values Shown wrote.
            PrnSet.Cut2inch = (parent.bFrame2inchCut ? (short)1 : (short)0);
            PrnSet.Copies = parent.nPrintCount;
            // A printer that is missing or fails makes the settings or Print() throw; that is
            // logged, as nothing awaits this method.
            try
            {
                // PrintSetting applies PrnSet to printDocument1. Print() then runs on a pool
                // thread, which calls pd_PrintPage for the page.
                Devmode1.PrintSetting(PrnSet, printDocument1);

                await Task.Run(() => printDocument1.Print());
            }
            catch (Exception ex)
            {
                Utilities.writeLog(string.Format("오류(DoPrint) : {0}", ex.Message));
            }
        }

        private int PrinterCheck(int prn)
        {
            int done;
            int result;
            string printerstatus;

            // Returns a P_CHK_ code: OFF when PortNum is not positive, BUSY while any job is in
            // the spooler, and otherwise a code decided from the status string and free buffer
            // count.
            if (PortNum > 0)
            {
                if (CheckPrnJob(PrinterName[prn]) == false)
                {
                    done = DnpPrinter.CvGetCounterL(PortNum);
                    printerstatus = this.GetStateStr(PortNum);
                    // Only these three states count as usable. Every other name is an error, as is
                    // the empty string GetStateStr gives for an unlisted code.
                    if ((string.Equals(printerstatus, "Idle") == true) || (string.Equals(printerstatus, "Printing") == true) || (string.Equals(printerstatus, "Cooling") == true))
                    {
                        // With a usable state, the printer is OK only if it reports at least one
                        // free buffer.
                        if (DnpPrinter.GetFreeBuffer(PortNum) >= 1)
                        {
                            // ok
                            result = P_CHK_OK;
                        }
                        else
                        {
                            // printing
                            result = P_CHK_BUSY;
                        }
                    }
                    else
                    {
                        // error
                        result = P_CHK_ERR;
                        // On an error, the print counter read above is kept in count_ap for that
                        // printer.
                        count_ap[prn] = done;
                    }
                    // Records when a check last reached the printer, for each printer index.
                    time_tmp[prn] = DateTime.Now;
                }
                else
                {
                    // job count != 0 
                    result = P_CHK_BUSY;
                }
            }
            else
            {
                // OFFLINE
                result = P_CHK_OFF;
            }

            return result;
        }

        //----------------
        // 정품프린터
        //----------------
        public void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The photo is read back from the saved JPEG on each page call; OpenCV's ImRead gives
            // an empty Mat rather than throwing when the file is missing.
            Mat im = Cv2.ImRead(strSavedFileName, ImreadModes.Color);

            // Offsets and margins come from app settings, and a missing or non-numeric key makes
            // int.Parse throw. The image is stretched to the page size less the margins: a page
            // 600 wide with PAGE_WIDTH 20 gives w = 580, in hundredths of an inch.
            int x = int.Parse(ConfigurationManager.AppSettings["PRINT_X"]);
            int y = int.Parse(ConfigurationManager.AppSettings["PRINT_Y"]);
            int w = e.PageBounds.Width - int.Parse(ConfigurationManager.AppSettings["PAGE_WIDTH"]);
            int h = e.PageBounds.Height - int.Parse(ConfigurationManager.AppSettings["PAGE_HEIGHT"]);

            Image im2 = im.ToBitmap();
            im.Dispose();
            // Under Mono the page is a PostScript recording drawn out when the page ends; the field
            // keeps the image from being finalized before that, and lets go of the one of the
            // page before.
            pageImage?.Dispose();
            pageImage = im2;

            // 'v' or 'V' turns the bitmap 90° clockwise before drawing. pageImage holds the same
            // object, so the image kept is the turned one.
            if(parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
            {
                im2.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            
            // HasMorePages is never set, so each job is one page; copies come from PrnSet.Copies.
            e.Graphics.DrawImage(im2, x, y, w, h);
        }

        public void pd_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
        }

        //----------------------------
        // [프린터 상태] 문자열 얻기
        //----------------------------
        private string GetStateStr(int UsbPort)
        {
            string strRet = "";

            // Groups are tested from the lowest group bit up, and the first set bit picks the
            // branch. Inside a branch only the exact codes listed map to names: 0x00010001 gives
            // "Idle", but 0x00010003 leaves the empty string.
            long lngStatus = DnpPrinter.GetStatus(UsbPort);

            // 이상무(ok)
            if ((lngStatus & (0x00010000)) > 0)
            {
                switch (lngStatus)
                {
                    case 0x00010001:
                        strRet = "Idle";
                        break;
                    case 0x00010002:
                        strRet = "Printing";
                        break;
                    case 0x00010008:
                        strRet = "Paper End";
                        break;
                    case 0x00010010:
                        strRet = "Ribbon End";
                        break;
                    case 0x00010020:
                        strRet = "Cooling";
                        break;
                    case 0x00010040:
                        strRet = "Cooling";
                        break;
                }
            }

            // 상위에러
            else if ((lngStatus & 0x00020000) > 0)
            {
                switch (lngStatus)
                {
                    case 0x00020001:
                        strRet = "Cover Open";
                        break;
                    case 0x00020002:
                        strRet = "Paper Jam";
                        break;
                    case 0x00020008:
                        strRet = "Paper definition Error";
                        break;
                    case 0x00020010:
                        strRet = "Data Error";
                        break;
                    case 0x00020020:
                        strRet = "Scrap Box Error";
                        break;
                }
            }

            //하위 에러
            else if ((lngStatus & 0x00040000) > 0)
            {
                switch (lngStatus)
                {
                    case 0x00040001:
                        strRet = "Head Voltage Error";
                        break;
                    case 0x00040002:
                        strRet = "Head Position Error";
                        break;
                    case 0x00040004:
                        strRet = "Fan Stop Error";
                        break;
                    case 0x00040008:
                        strRet = "Cutter Error";
                        break;
                    case 0x00040010:
                        strRet = "Pinch Roller Error";
                        break;
                    case 0x00040020:
                        strRet = "Illegal Head Temperature";
                        break;
                    case 0x00040040:
                        strRet = "Illegal Media Temperature";
                        break;
                    case 0x00040080:
                        strRet = "Ribbon Tension Error";
                        break;
                    case 0x00040100:
                        strRet = "RFID Module Error";
                        break;
                    case 0x00040200:
                        strRet = "Illegal Motor Temperature";
                        break;
                }
            }

            // 시스템 에러
            else if ((lngStatus & 0x00080000) > 0)
            {
                strRet = "SYSTEM ERROR";
            }

            // FLASH-PROGRAM_MODE
            else if ((lngStatus & 0x00100000) > 0)
            {
                strRet = "FLSHPROG MODE";
            }

            // 오프라인(프린터 미연결/미전원)
            else if (lngStatus < 0)
            {
                strRet = "OFF LINE";
            }

            return strRet;
        }

        //--------------------
        // [인쇄작업] 확인
        //--------------------
        private bool CheckPrnJob(string pName)
        {
            // EnumJobs is asked for up to ten level-1 jobs with no buffer, only to learn the byte
            // count it would need; a nonzero count means at least one job is queued. The printer
            // is opened by name, so pName must match the Windows printer name.
            uint JobCount;

            const uint Level = 1;
            const uint nJobs = 10;

            IntPtr PrinterHandle;
            const uint Offset = 0, Limit = nJobs;
            uint NumBytesNeeded;

            DnpPrinter.OpenPrinter(pName, out PrinterHandle, IntPtr.Zero);
            DnpPrinter.EnumJobs(PrinterHandle, Offset, Limit, Level, IntPtr.Zero, 0, out NumBytesNeeded, out JobCount);
            DnpPrinter.ClosePrinter(PrinterHandle);

            // 인쇄중인 작업있어?
            return (NumBytesNeeded != 0);
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PRINTER_INFO_5
        {
            public IntPtr pPrinterName;
            public IntPtr pPortName;
            public int Attributes;
            public int DeviceNotSelectedTimeout;
            public int TransmissionRetryTimeout;
        }

        private int[] count;
        private int[] count_ap;
        private DateTime[] time_tmp;

        /// <summary>
        /// The frame taken from frmSelect.frame in Shown; ImgSave writes this field.
        /// </summary>
        private Mat image;
        /// <summary>
        /// Path of the saved JPEG; pd_PrintPage and the upload both use it.
        /// </summary>
        private string strSavedFileName;
        private Image pageImage;

        /// <summary>
        /// Same settings path as DoPrint but with PrintQuality 600. It prints on the calling thread
        /// with no catch, so errors from PrintSetting or Print reach the caller.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < printDocument1.PrinterSettings.PaperSizes.Count; i++)
            {
                string strPaperSize = printDocument1.PrinterSettings.PaperSizes[i].ToString();
            }

            PrnSet.PaperSize = 139;
            PrnSet.PrintQuality = 600;
            PrnSet.YResolution = 600;
            PrnSet.Copies = parent.nPrintCount;

            PrnSet.Cut2inch = (parent.bFrame2inchCut ? (short)1 : (short)0);

            Devmode1.PrintSetting(PrnSet, printDocument1);

            printDocument1.Print();
        }

        private void timer_Elapsed(object sender, EventArgs e)
        {
            // The timer is stopped while the check runs and restarted only on branches that keep
            // waiting, so ticks never pile up behind a slow check.
            timer.Stop();

            int status = PrinterCheck(0);
            // Counted on every tick whatever the status, so about 15 s after Shown is the earliest
            // the form can move on.
            ++waitTime;

            if (status == P_CHK_BUSY)  // 프린트 중인 경우
            {
                timer.Start();
            }
            else if((status == P_CHK_OK) && (waitTime >= 15))
            {
                // Reached only with an OK status on the fifteenth tick or later.
                timer.Stop();

                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_WELCOME);
            }
            else 
            {
                // Every other case lands here and waits another tick: ERR, OFF, and OK before the
                // fifteenth tick, which is logged with code 0.
                Utilities.writeLog(string.Format("오류: 프린터 상태체크 오류{0}", status));
                timer.Start();
            }
        }

        /// <summary>
        /// Codes returned by PrinterCheck, compared as int in timer_Elapsed.
        /// </summary>
        private const byte P_CHK_OK = 0;
        private const byte P_CHK_BUSY = 1;
        private const byte P_CHK_ERR = 2;
        private const byte P_CHK_OFF = 3;

        private int[] time;
        /// <summary>
        /// Set by DnpPrinter.PortInitialize in Printer_Init; PrinterCheck treats 0 or less as
        /// offline.
        /// </summary>
        private int PortNum;

        /// <summary>
        /// Length of PrinterName and of every per-printer array.
        /// </summary>
        private const ushort PRINTER_NUM = 4;
        private string[] PrinterName;
        private const int PRINTER_ATTRIBUTE_DEFAULT = 0x4;
        private const int PRINTER_ATTRIBUTE_ENABLE_BIDI = 0x800;
        private const int PRINTER_ATTRIBUTE_WORK_OFFLINE = 0x400;

        /// <summary>
        /// Filled in Printer_Init, Shown and DoPrint, then applied to printDocument1 by
        /// Devmode1.PrintSetting.
        /// </summary>
        private Devmode1.PRINT_SETTING PrnSet;

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
        }

        int HasMore;
    }
}
