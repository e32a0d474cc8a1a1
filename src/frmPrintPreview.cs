/*
 * Runs the last preview screen before printing. When the form is first shown, it takes the
 * captured frame from frmSelect.frame and saves it as a JPEG. It hands that path to the parent,
 * shows the image, and starts a 120-second countdown. It then posts a sales record on a background
 * task and uploads the file to the parent's server, drawing the returned text as a QR code. Load
 * sizes the preview box for portrait or landscape. Both the print button and the countdown
 * reaching zero stop the timer and move the parent to the print state. GetPortName looks up a
 * printer's port through WMI Win32_Printer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using OpenCvSharp.Extensions;
using OpenCvSharp;
using Newtonsoft.Json;
using System.IO;
using System.Threading.Tasks;
using System.Management;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;

namespace BraneVia
{
    public partial class frmPrintPreview : Form
    {
        /// <summary>
        /// Taken from MdiParent in Load; it supplies the picture direction, pricing, sales fields
        /// and the server object.
        /// </summary>
        frmMain parent;
        /// <summary>
        /// Seconds left, set to 120 in Load and counted down by timer1_Tick.
        /// </summary>
        UInt16 leaveSeconds;
        /// <summary>
        /// The OpenCV frame that is saved to disk and converted for display.
        /// </summary>
        Mat image;

        /// <summary>
        /// Path from ImgSave; the same string goes to the parent and to the upload.
        /// </summary>
        string strSavedFileName;
        int HasMore;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        public frmPrintPreview()
        {
            InitializeComponent();
        }

        private void frmPrintPreview_Load(object sender, EventArgs e)
        {
            parent = (frmMain)(this.MdiParent);
            leaveSeconds = 120;

            // Making both children of the background picture box puts their locations in its
            // coordinates and lets the label's transparency show the picture.
            pictureBox2.Parent = pictureBox1;
            lblLeaveTimer.Parent = pictureBox1;

            
            // Portrait ('v' or 'V') uses a 620x922 box; anything else gets the same box turned to
            // 922x620.
            if (parent.chPictureDirection == 'v' || parent.chPictureDirection == 'V')
            {
                pictureBox2.Location = new Point(650, 80);
                pictureBox2.Size = new Size(620, 922);
            }
            else
            {
                int x = (pictureBox1.Width - pictureBox2.Width) / 2;

                pictureBox2.Location = new Point(400, 200);
                pictureBox2.Size = new Size(922, 620);
            }
        }

        private void frmPrintPreview_Shown(object sender, EventArgs e)
        {
            image = frmSelect.frame;
            // The save must come first because both the parent's printing path and the upload need
            // the file name.
            strSavedFileName = ImgSave(image);
            parent.strPrintingFile = strSavedFileName;

            pictureBox2.Image = BitmapConverter.ToBitmap(image);
            
            timer1.Start();
            // InsertSalesInfo is async void, so this call returns once its background task starts,
            // and the upload below does not wait for the sales post.
            InsertSalesInfo();

            var strQRCodeData = "";
            // On success the out value holds the text to encode into the QR image.
            if (parent.server.UploadFile(strSavedFileName, out strQRCodeData))
            {
                picQR.BackgroundImage = GetQRCode(strQRCodeData);
            }
            else
            {
                picQR.Image = null;
            }
        }

        // encoding Bitmap 
        public System.Drawing.Image GetQRCode(string URL)
        {
            // Blank or whitespace-only input yields null without building an encoder.
            string strUrl = URL.Trim();

            if (strUrl == string.Empty)
            {
                return null;
            }

            ThoughtWorks.QRCode.Codec.QRCodeEncoder qRCode = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            // Byte mode with a fixed version 7 and the highest error-correction level. The QR
            // image is stretched into the 300x300 box by its background layout.
            qRCode.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            qRCode.QRCodeScale = 4;
            qRCode.QRCodeVersion = 7;
            qRCode.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.H;

            try
            {
                // Any exception from Encode is logged with the original input, and null is
                // returned.
                return qRCode.Encode(strUrl);
            }
            catch (Exception ex)
            {
                Utilities.writeLog(String.Format("오류(GetQRCode({0})) : {1}", URL, ex.Message));
                return null;
            }
        }

        private string ImgSave(Mat mat)
        {
            string strToday = DateTime.Now.ToString("yyyyMMdd");
            // A relative path, resolved against the process working directory, with one folder per
            // day.
            string strDirectory = Path.Combine("./results/" + strToday);
            string fileName = DateTime.Now.ToString("HHmmss") + ".jpg";
            string strFilePath = Path.Combine(strDirectory, fileName);

            //폴더가 없을 시 생성
            Directory.CreateDirectory(strDirectory);

            // OpenCV picks the file format from the .jpg extension.
            image.ImWrite(strFilePath);
            return strFilePath;
        }

        private async void InsertSalesInfo()
        {
            try
            {
                // Six codes indexed by the payment-method enum value. Values outside 0 to 4 are
                // clamped to the last entry and logged.
                string[] payMethod = { "METHOD_001", "METHOD_002", "METHOD_003", "METHOD_004", "METHOD_005", "METHOD_UNKNOWN" };
                int index = (int)parent.nPaymentMethod;

                if ((index >= 5) || (index < 0))
                {
                    index = 5;
                    Utilities.writeLog("오류(InsertSalesInfo) : 결제방법이 선택되지 않았습니다.");
                }

                // Runs the server post off the UI thread; the parent's fields are read inside the
                // task.
                await Task.Run(() =>
                {
                    SalesInfo sales = new SalesInfo();
                    sales.equipment_id = parent.strEquipmentID;
                    sales.frame_code = parent.strFrameCode;
                    // Keeps only the last path segment, so "a\b\bg.png" becomes "bg.png" when the
                    // separator is a backslash.
                    string[] listString = parent.strBackgroundImgFile.Split(Path.DirectorySeparatorChar);
                    sales.background_file = listString[listString.Length - 1];
                    sales.brand_code = parent.strBrandCode;
                    sales.payment_method = index == -1 ? "METHOD_000" : payMethod[index];
                    sales.print_count = parent.nPrintCount;
                    // The unit price depends on whether the frame uses the 2-inch cut.
                    sales.unit_price = parent.bFrame2inchCut ? parent.CutUnitPrice : parent.UnitPrice;
                    sales.total_price = parent.dTotalPrice;
                    sales.real_price = parent.dRealTotalPrice;
                    sales.sale_local_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                    // A failed post logs the whole record before the error line. Exceptions are
                    // caught below and only logged, since an async void method has no caller to
                    // receive them.
                    if (parent.server.postSalesInfo(sales) == false)
                    {
                        Utilities.writeLog(String.Format("salesInfo : {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}",
                            sales.equipment_id, sales.frame_code, sales.background_file, sales.brand_code, sales.payment_method,
                            sales.print_count, sales.unit_price, sales.total_price, sales.real_price, sales.sale_local_time));
                        Utilities.writeLog("오류(InsertSalesInfo) : 판매정보 입력에 실패하였습니다.");
                    }
                });
            }
            catch (Exception ex)
            {
                Utilities.writeLog(String.Format("오류(InsertSalesInfo) : {0}", ex.Message));
            }
        }

        /// <summary>
        /// Doubles backslashes and escapes single quotes for the WQL literal. LIKE '%name' matches
        /// printers whose name ends with the given text, and null becomes empty, which matches
        /// every printer. With no match the result is "OFF LINE". With several, the last port read
        /// wins.
        /// </summary>
        public static string GetPortName(string strPrinterDeviceName)
        {
            string port = "OFF LINE";
            string strPrintDeviceName = (strPrinterDeviceName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            using ManagementObjectSearcher searcher = new ManagementObjectSearcher(string.Format("Select * from Win32_Printer WHERE Name LIKE '%{0}'", strPrintDeviceName));
            using ManagementObjectCollection collection = searcher.Get();
            foreach (ManagementObject printer in collection)
            {
                string name = (string)printer.GetPropertyValue("Name");
                port = (string)printer.GetPropertyValue("PortName");
                printer.Dispose();
            }
            return port;
        }

        public void pd_QueryPageSettings(Object sender, QueryPageSettingsEventArgs e)
        {
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            
        }

        void timer_Elapsed(object sender, EventArgs e)
        {

        }

        private void picPrint_Click(object sender, EventArgs e)
        {
            // Stops and disposes the countdown first, so it cannot trigger a second navigation
            // after the print button has moved on.
            timer1.Stop();
            timer1.Dispose();

            parent.PlayClickSound();
            parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PRINT);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Not guarded, but the timer is stopped when the count reaches zero, so it does not
            // decrement below zero.
            leaveSeconds--;

            // Example: 119 seconds gives 1 and 59, shown as "01:59".
            UInt16 nMinute = (UInt16)(leaveSeconds / 60);
            UInt16 nSecond = (UInt16)(leaveSeconds % 60);
            string timer = String.Format("{0}:{1}", nMinute.ToString("D2"), nSecond.ToString("D2"));
            lblLeaveTimer.Text = timer;

            if (leaveSeconds == 0)
            {
                timer1.Stop();
                timer1.Dispose();
                parent.ShowChildForm(frmMain.PHOTO_STATE.STATE_PRINT);
            }
        }
    }
}
