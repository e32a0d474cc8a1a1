/*
 * Checks the camera path: live-view frames replacing and releasing earlier ones, six downloads
 * moved into pictures/ and handed to the select screen, and a camera shutdown reported in a
 * message that ends the program once closed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BraneVia.Tests
{
    public class CameraTests
    {
        [Fact]
        public void SixShotsAreDownloadedKeptInPicturesAndOpenTheSelectScreen()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                // Shot file names must compare at or after this HHmmss time, so the names are
                // expected to begin with a time in that form.
                string before = DateTime.Now.ToString("HHmmss");
                kiosk.ChooseHorizontalBasicBackground();
                kiosk.Ui(() => kiosk.Main.ShowChildForm(frmMain.PHOTO_STATE.STATE_SHOOTING));

                // The camera's frames reach the live view.
                frmShooting shooting = kiosk.Screen<frmShooting>();
                PictureBox live = Kiosk.Field<PictureBox>(shooting, "evfPictureBox1");
                Image first = Kiosk.WaitFor(() => kiosk.Ui(() => live.Image), "a live-view frame");
                // Each frame lets go of the one it replaces.
                Kiosk.WaitFor(() => kiosk.Ui(() => live.Image != first ? "" : null), "the next frame");
                Assert.True(Kiosk.Disposed(first));

                kiosk.Screen<frmSelect>(120);
                Assert.All(frmShooting.pictureList, path =>
                {
                    Assert.StartsWith("./pictures/", path.Replace('\\', '/'));
                    Assert.True(File.Exists(path), path);
                    Assert.True(string.CompareOrdinal(Path.GetFileNameWithoutExtension(path), before) >= 0, path);
                });
                Assert.Equal(6, frmShooting.pictureList.Distinct().Count());
                // Every download was moved out of the working folder.
                Assert.Empty(Directory.GetFiles(".", "*.JPG"));
            }
        }

        [Fact]
        public void CameraShutdownIsToldAndClosesTheKiosk()
        {
            using (Kiosk kiosk = Kiosk.Start())
            {
                kiosk.Screen<frmWelcome>();
                EDSDKLib.EDSDK.ShutDownCamera();

                // The message box is found by its type name. ToArray takes a snapshot, since
                // OpenForms changes on the UI thread.
                Form box = Kiosk.WaitFor(() => Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"), "the disconnect message");
                // The box is closed on its own thread through Invoke.
                box.Invoke(new Action(() => box.Close()));
                Kiosk.WaitFor(() => kiosk.Ended ? "" : null, "the program to end");
            }
        }
    }
}
