using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using OpenCvSharp;
using Utils;
using Xunit;
using ZXing;
using Point = System.Drawing.Point;

namespace BraneVia.Tests
{
    public class PrintTests
    {
        [Fact]
        public void UploadAnswersAnAddressThatGivesThePhotoBackAndItsQrCodeDecodesToIt()
        {
            // Drawn with System.Drawing: OpenCV brings GTK 3, and loaded before WinForms (which loads
            // GTK 2) it ends the process.
            string photo = Path.GetTempFileName() + ".jpg";
            // A blank 180 by 120 picture is enough, since only a byte-for-byte round trip through
            // the server is checked.
            new Bitmap(180, 120).Save(photo, System.Drawing.Imaging.ImageFormat.Jpeg);
            Server server = new Server();
            using (new StandIn())
            {
                Assert.True(server.IsInternetConnected());
                Assert.True(server.UploadFile(photo, out string url));

                Assert.StartsWith("http://127.0.0.1:8751/photos/", url);
                Assert.Equal(File.ReadAllBytes(photo), new WebClient().DownloadData(url));
                // The QR image goes through Decode, which adds the white border a reader needs.
                Assert.Equal(url, Decode(new frmPrint().GetQRCode(url)));
            }
            Assert.False(server.IsInternetConnected());
        }

        [Fact]
        public void PrintSavesPrintsUploadsAndStoresTheSaleThenWelcomes()
        {
            using (StandIn standIn = new StandIn())
            using (Kiosk kiosk = Kiosk.Start())
            {
                // Two copies, so the count, the extra-copy price and the page total can all be
                // checked.
                string background = StartPrint(kiosk, 2);
                frmPrint print = kiosk.Screen<frmPrint>();
                string saved = Kiosk.Field<string>(print, "strSavedFileName");
                // Backslashes are turned into slashes first so the pattern works with either
                // separator: results, an eight-digit day folder, a six-digit file name.
                Assert.Matches(@"^\./results/\d{8}/\d{6}\.jpg$", saved.Replace('\\', '/'));
                Assert.True(File.Exists(saved), saved);

                // The QR box holds the address of the uploaded photo (read on the UI thread, which
                // paints the same image).
                string url = kiosk.Ui(() => Decode(Kiosk.Field<PictureBox>(print, "picQR").BackgroundImage));
                // The downloaded bytes must equal the saved file, so the upload sent the photo
                // unchanged.
                Assert.Equal(File.ReadAllBytes(saved), new WebClient().DownloadData(url));

                // The sale is posted in the background, so it is polled for. The Single check
                // after it shows it was posted only once.
                JObject sale = Kiosk.WaitFor(() => standIn.Sales().FirstOrDefault(), "the sale");
                Assert.Single(standIn.Sales());
                Assert.Equal("TEST-0001", (string)sale["equipment_id"]);
                Assert.Equal("FR6422H", (string)sale["frame_code"]);
                Assert.Equal(Path.GetFileName(background), (string)sale["background_file"]);
                Assert.Equal("001", (string)sale["brand_code"]);
                // StartPrint chose cash, which the sale reports under this code.
                Assert.Equal("METHOD_002", (string)sale["payment_method"]);
                Assert.Equal(2, (int)sale["print_count"]);
                // StartPrint priced two copies as UnitPrice + AddPrice × 1. With 5000 and 7000
                // here, AddPrice is 2000, and the real price was copied from the total.
                Assert.Equal(5000, (double)sale["unit_price"]);
                Assert.Equal(7000, (double)sale["total_price"]);
                Assert.Equal(7000, (double)sale["real_price"]);
                Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$", (string)sale["sale_local_time"]);

                // Once the DS-RX1 queue is idle again, and at least 15 seconds after.
                kiosk.Screen<frmWelcome>(60);

                // cups-pdf wrote the job, one page a copy.
                Assert.Contains(2, PdfPagesSince(saved));
            }
        }

        [Fact]
        public void WithoutTheServerThePrintGoesOnTheQrBoxStaysEmptyAndTheLossIsLogged()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                // The log's length is taken before the print so that only lines written afterwards
                // are searched.
                long logStart = LogLength();
                // No StandIn runs here, so the server address has nothing behind it.
                StartPrint(kiosk, 1);
                frmPrint print = kiosk.Screen<frmPrint>();

                // The screen's Shown (save, print, upload) ran before this call on the UI thread.
                Assert.Null(kiosk.Ui(() => Kiosk.Field<PictureBox>(print, "picQR").BackgroundImage));
                string saved = Kiosk.Field<string>(print, "strSavedFileName");
                // The page still reaches cups-pdf even though the upload could not happen.
                Kiosk.WaitFor(() => PdfPagesSince(saved).Contains(1) ? "" : null, "the printed page");
                // This waits for the program's message about the lost connection.
                Kiosk.WaitFor(() => LogSince(logStart).Contains("인터넷 연결이 끊겼습니다") ? "" : null, "the lost connection in the log");
            }
        }

        [Fact]
        public void APrintThatFailsIsLoggedAndTheKioskGoesOn()
        {
            // A page margin left blank in the settings: the page cannot be drawn, and Print() throws
            // on its worker.
            using (Kiosk kiosk = Kiosk.Start())
            using (new Settings(new Dictionary<string, string> { { "PAGE_WIDTH", "" } }))
            {
                long logStart = LogLength();
                // The print screen is expected to open even though the page cannot be drawn.
                StartPrint(kiosk, 1);
                kiosk.Screen<frmPrint>();
                Kiosk.WaitFor(() => LogSince(logStart).Contains("오류(DoPrint)") ? "" : null, "the failed print in the log");
                // Main is still running, so the failure stayed on the print worker.
                Assert.False(kiosk.Ended);
                // The print screen is still the active child, so the kiosk neither closed nor
                // moved to another step.
                Assert.Same(kiosk.Screen<frmPrint>(), kiosk.Ui(() => kiosk.Main.ActiveMdiChild));
            }
        }

        [Fact]
        public void PrintPageDrawsAtTheSettingsAndTurnsVerticalPhotos()
        {
            // The photo's quarters: red, green over blue, yellow.
            string photo = Path.GetTempFileName() + ".png";
            using (Bitmap bitmap = new Bitmap(200, 100))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Lime is used, not Color.Green, because Name accepts green only with G above 200,
                // and Color.Green has 128.
                g.FillRectangle(Brushes.Red, 0, 0, 100, 50);
                g.FillRectangle(Brushes.Lime, 100, 0, 100, 50);
                g.FillRectangle(Brushes.Blue, 0, 50, 100, 50);
                g.FillRectangle(Brushes.Yellow, 100, 50, 100, 50);
                bitmap.Save(photo, System.Drawing.Imaging.ImageFormat.Png);
            }

            using (Kiosk kiosk = Kiosk.Start())
            using (new Settings(new Dictionary<string, string> { { "PRINT_X", "10" }, { "PRINT_Y", "20" }, { "PAGE_WIDTH", "30" }, { "PAGE_HEIGHT", "40" } }))
            {
                // Made on the UI thread but never shown, so only its page drawing runs, not the
                // save, print and upload of its Shown.
                frmPrint print = kiosk.Ui(() => new frmPrint());
                // parent supplies the main window whose chPictureDirection decides the turn.
                // strSavedFileName is the picture pd_PrintPage draws.
                typeof(frmPrint).GetField("parent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(print, kiosk.Main);
                typeof(frmPrint).GetField("strSavedFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(print, photo);

                // Drawn at (10, 20), 400 - 30 wide and 300 - 40 high.
                kiosk.Ui(() => kiosk.Main.chPictureDirection = 'h');
                Bitmap page = PrintPage(print, 400, 300);
                // (5, 15) lies left of and above the (10, 20) offset. (385, 285) lies beyond the
                // drawn area's far corner at (380, 280). Both must stay white.
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(5, 15).ToArgb());
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(385, 285).ToArgb());
                // Quarters samples the points (102, 85), (287, 85), (102, 215) and (287, 215), one
                // inside each quarter of the 370 by 260 area.
                Assert.Equal(new[] { "red", "green", "blue", "yellow" }, Quarters(page, new Rectangle(10, 20, 370, 260)));

                // Turned 90° clockwise, then stretched to the same place.
                kiosk.Ui(() => kiosk.Main.chPictureDirection = 'v');
                page = PrintPage(print, 400, 300);
                // A clockwise turn moves the bottom-left blue to the top left, the red to the top
                // right, the yellow to the bottom left and the green to the bottom right.
                Assert.Equal(new[] { "blue", "red", "yellow", "green" }, Quarters(page, new Rectangle(10, 20, 370, 260)));
            }
        }

        [Fact]
        public void StateStrTellsIdleErrorAndOffline()
        {
            using (new TestQueue())
            {
                frmPrint print = new frmPrint();
                // PortInitialize gives the port number that GetStateStr takes for the test queue.
                int port = DnpPrinter.PortInitialize(TestQueue.Name);
                Assert.Equal("Idle", StateStr(print, port));

                // A disabled CUPS queue counts as a system error.
                Sh("cupsdisable", TestQueue.Name);
                Assert.Equal("SYSTEM ERROR", StateStr(print, port));

                // A queue name the tests never create gives the off-line answer.
                Assert.Equal("OFF LINE", StateStr(print, DnpPrinter.PortInitialize("DS-RX1_none")));
            }
        }

        [Fact]
        public void PrinterCheckAnswersReadyBusyErrorAndOffline()
        {
            // The codes PrinterCheck returns, in the order the assertions use them.
            const int Ready = 0, Busy = 1, Error = 2, Offline = 3;

            using (new TestQueue())
            {
                // frmPrint's second printer is DS-RX1_2.
                frmPrint print = new frmPrint();
                FieldInfo portNum = typeof(frmPrint).GetField("PortNum", BindingFlags.NonPublic | BindingFlags.Instance);
                // PortNum is pointed at the test queue so that printer index 1 looks at it.
                portNum.SetValue(print, DnpPrinter.PortInitialize(TestQueue.Name));
                Assert.Equal(Ready, PrinterCheck(print, 1));

                // A job still in the queue.
                string job = Path.GetTempFileName();
                File.WriteAllText(job, "job");
                // -H hold keeps the job queued, so the check sees work still pending.
                Sh("lp", "-d " + TestQueue.Name + " -H hold " + job);
                Assert.Equal(Busy, PrinterCheck(print, 1));
                // cancel -a empties the queue, and the answer goes back to ready.
                Sh("cancel", "-a " + TestQueue.Name);
                Assert.Equal(Ready, PrinterCheck(print, 1));

                // Idle but taking no more jobs: no free buffer.
                Sh("cupsreject", TestQueue.Name);
                Assert.Equal(Busy, PrinterCheck(print, 1));
                // The queue takes jobs again, so the next check sees only the disable.
                Sh("cupsaccept", TestQueue.Name);

                Sh("cupsdisable", TestQueue.Name);
                // Disabled counts as an error, not as busy.
                Assert.Equal(Error, PrinterCheck(print, 1));

                portNum.SetValue(print, DnpPrinter.PortInitialize("DS-RX1_none"));
                // A port for a queue that does not exist answers off line.
                Assert.Equal(Offline, PrinterCheck(print, 1));
            }
        }

        // ---- helpers ----

        /// <summary>A session that reached the filter screen (layout 6422 across, count prints paid
        /// in cash, the background as the finished photo), then the print screen.</summary>
        private static string StartPrint(Kiosk kiosk, ushort count)
        {
            // Stops at once with a hint when the machine has no DS-RX1 printer queue, instead of
            // failing later inside the print.
            Assert.True(PrinterSettings.InstalledPrinters.Cast<string>().Contains("DS-RX1"), "no DS-RX1 queue: run stubs/ds-rx1-queue.sh");
            kiosk.ChooseHorizontalBasicBackground();
            // Returned so that the caller can check the sale's background_file against it.
            string background = kiosk.Main.strBackgroundImgFile;
            kiosk.Ui(() =>
            {
                kiosk.Main.strFrameCode = "FR6422H";
                kiosk.Main.nPrintCount = count;
                // Worked price: one copy is UnitPrice, and each further copy adds AddPrice. Two
                // copies give 5000 + 2000 = 7000 in the first print test.
                kiosk.Main.dTotalPrice = kiosk.Main.UnitPrice + kiosk.Main.AddPrice * (count - 1);
                kiosk.Main.dRealTotalPrice = kiosk.Main.dTotalPrice;
                kiosk.Main.nPaymentMethod = frmMain.PAYMENT_METHOD.METHOD_CASH;
                // By now the kiosk has WinForms loaded, so OpenCV is loaded after it, the order
                // the upload test's comment calls for. The static frame stands in for the finished
                // photo.
                frmSelect.frame = Cv2.ImRead(background, ImreadModes.Color);
                // Opening the print screen starts its save, print and upload, which the callers
                // then check.
                kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_PRINT);
            });
            return background;
        }

        /// <summary>The page counts of the PDFs that cups-pdf wrote since the photo was saved.</summary>
        private static int[] PdfPagesSince(string saved)
        {
            // cups-pdf writes into a PDF folder in the user's home directory.
            string pdfs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            // cups-pdf makes the folder with its first page.
            return (Directory.Exists(pdfs) ? Directory.GetFiles(pdfs, "*.pdf") : new string[0]).Where(f => File.GetLastWriteTime(f) >= File.GetLastWriteTime(saved))
                .Select(f => Regex.Matches(File.ReadAllText(f, Encoding.GetEncoding(28591)), @"/Type\s*/Page\b").Count).ToArray();
        }

        private static string Decode(Image image)
        {
            // The code is drawn without a quiet zone; a scanner sees the white around it.
            using (Bitmap framed = new Bitmap(image.Width + 80, image.Height + 80))
            using (Graphics g = Graphics.FromImage(framed))
            {
                g.Clear(Color.White);
                // The code is drawn 40 pixels in from each edge of the white frame, 80 wider and
                // 80 higher in all.
                g.DrawImage(image, 40, 40, image.Width, image.Height);
                Result result = new BarcodeReader().Decode(framed);
                // Gives null when no code is found, so a caller can tell an empty QR box from a
                // wrong one.
                return result == null ? null : result.Text;
            }
        }

        private static Bitmap PrintPage(frmPrint print, int width, int height)
        {
            Bitmap page = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                Rectangle bounds = new Rectangle(0, 0, width, height);
                // The handler is called directly with a Graphics on the bitmap, no printer
                // involved. Both the margin and the page bounds are the whole bitmap, and no page
                // settings are given.
                print.pd_PrintPage(print, new PrintPageEventArgs(g, bounds, bounds, null));
            }
            return page;
        }

        private static string[] Quarters(Bitmap page, Rectangle r)
        {
            // The points sit at 1/4 and 3/4 of the area, in the order top left, top right, bottom
            // left, bottom right.
            return new[] { new Point(1, 1), new Point(3, 1), new Point(1, 3), new Point(3, 3) }
                .Select(p => Name(page.GetPixel(r.X + r.Width * p.X / 4, r.Y + r.Height * p.Y / 4))).ToArray();
        }

        private static string Name(Color c)
        {
            // Any other colour comes back as its own text, so a failed comparison shows what was
            // actually drawn.
            return c.R > 200 && c.G > 200 && c.B < 60 ? "yellow"
                : c.R > 200 && c.G < 60 && c.B < 60 ? "red"
                : c.R < 60 && c.G > 200 && c.B < 60 ? "green"
                : c.R < 60 && c.G < 60 && c.B > 200 ? "blue"
                : c.ToString();
        }

        private static string StateStr(frmPrint print, int port)
        {
            // Reflection wraps any exception the method throws in a TargetInvocationException.
            return (string)typeof(frmPrint).GetMethod("GetStateStr", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(print, new object[] { port });
        }

        private static int PrinterCheck(frmPrint print, int prn)
        {
            return (int)typeof(frmPrint).GetMethod("PrinterCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(print, new object[] { prn });
        }

        private static string LogPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyyMMdd") + ".log");

        private static long LogLength()
        {
            // 0 when no log exists yet for today, so reading starts at its beginning.
            return File.Exists(LogPath) ? new FileInfo(LogPath).Length : 0;
        }

        private static string LogSince(long start)
        {
            // Shared read-write access lets the file be read while the kiosk may still have it
            // open for writing.
            using (FileStream file = new FileStream(LogPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // Skips what was logged before the test began.
                file.Seek(start, SeekOrigin.Begin);
                return new StreamReader(file).ReadToEnd();
            }
        }

        private static void Sh(string command, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                // A failed command stops the test and shows the command with its output.
                Assert.True(process.ExitCode == 0, command + " " + arguments + ": " + output);
            }
        }

        /// <summary>The upload/sales server stand-in on the tests' SERVER_URL port, with a folder
        /// of its own.</summary>
        private sealed class StandIn : IDisposable
        {
            private readonly string folder = Path.Combine(Path.GetTempPath(), "upload-stand-in-" + Guid.NewGuid().ToString("N"));
            private readonly UploadServer.Server server;

            public StandIn()
            {
                // The port comes from SERVER_URL, the address the program itself posts to.
                server = new UploadServer.Server(new Uri(ConfigurationManager.AppSettings["SERVER_URL"]).Port, folder);
                server.Start();
            }

            public JObject[] Sales()
            {
                return JArray.Parse(new WebClient().DownloadString(ConfigurationManager.AppSettings["SERVER_URL"] + "/sales")).Cast<JObject>().ToArray();
            }

            public void Dispose()
            {
                server.Dispose();
                // Removing the folder discards the photos uploaded during the test.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A second DS-RX1 queue, DS-RX1_2, on cups-pdf for the status rules; removed at the
        /// end with any job it holds.</summary>
        private sealed class TestQueue : IDisposable
        {
            public const string Name = "DS-RX1_2";

            public TestQueue()
            {
                // -E enables the queue and makes it accept jobs. Its backend is cups-pdf, so
                // nothing reaches paper.
                Sh("lpadmin", "-p " + Name + " -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd");
            }

            public void Dispose()
            {
                // -x deletes the queue along with any job still in it.
                Sh("lpadmin", "-x " + Name);
            }
        }

        /// <summary>Print settings of the tests' App.config changed for one test, as the kiosk's
        /// own config file would say them.</summary>
        private sealed class Settings : IDisposable
        {
            private readonly Dictionary<string, string> before = new Dictionary<string, string>();

            public Settings(Dictionary<string, string> values)
            {
                Configuration config = Open();
                foreach (KeyValuePair<string, string> value in values)
                {
                    // Each key must already be in the config. Its old value is kept so that
                    // Dispose can restore it.
                    before[value.Key] = config.AppSettings.Settings[value.Key].Value;
                    config.AppSettings.Settings[value.Key].Value = value.Value;
                }
                Save(config);
            }

            public void Dispose()
            {
                Configuration config = Open();
                // Puts back only the values this instance changed.
                foreach (KeyValuePair<string, string> value in before)
                {
                    config.AppSettings.Settings[value.Key].Value = value.Value;
                }
                Save(config);
            }

            private static Configuration Open()
            {
                // The test host's own config file is the one ConfigurationManager reads for the
                // program's settings.
                ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
                return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            }

            private static void Save(Configuration config)
            {
                // Modified mode writes back only the values that were changed.
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
                // Mono's RefreshSection does nothing: its config system lets go of the file it read.
                object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
                // The ?. steps do nothing where these private fields don't exist.
                system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
            }
        }
    }
}
