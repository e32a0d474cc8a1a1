using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraneVia.Tests
{
    /// <summary>
    /// Starts the program's own Main on a thread of its own, from the output folder as a user
    /// does, and lets a test act on its window on that thread.
    /// </summary>
    internal sealed class Kiosk : IDisposable
    {
        private readonly Thread thread;
        public readonly frmMain Main;
        private readonly int busyWorkersAtStart = BusyWorkers();

        private Kiosk()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Directory.CreateDirectory("Log");
            // Downloads that an earlier run left behind would be taken for new ones.
            foreach (string picture in Directory.GetFiles(".", "*.JPG"))
            {
                File.Delete(picture);
            }
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            thread = new Thread(() =>
            {
                PostContinuationsHere();
                main.Invoke(null, null);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Main = WaitFor(() => OpenForms().OfType<frmMain>().FirstOrDefault(f => f.IsHandleCreated), "the main window");
        }

        /// <summary>Mono's WinForms posts every await's continuation to one control, made on the
        /// first thread that asked; the kiosks of earlier tests are gone, so each kiosk's thread
        /// gets its own, as the program's one UI thread has.</summary>
        private static void PostContinuationsHere()
        {
            Control control = new Control();
            control.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, control);
        }

        public static Kiosk Start()
        {
            return new Kiosk();
        }

        public bool Ended => thread.Join(0);

        private static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        public static T WaitFor<T>(Func<T> probe, string what, int seconds = 20) where T : class
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                T found = probe();
                if (found != null)
                {
                    return found;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("waited in vain for " + what + "; open: " + string.Join(", ", OpenForms().Select(f => f.GetType().Name)));
        }

        public void Ui(Action action)
        {
            Main.Invoke(action);
        }

        public T Ui<T>(Func<T> func)
        {
            return (T)Main.Invoke(func);
        }

        /// <summary>What the frame and background screens leave behind: layout 1 (6422) across,
        /// and a background of the Basic set.</summary>
        public void ChooseHorizontalBasicBackground()
        {
            Ui(() =>
            {
                Main.nSelectedFrame = 1;
                Main.chSubframeDirection = 'h';
                Main.chPictureDirection = 'h';
                Main.strBackgroundImgFile = Directory.GetFiles("./backgrounds/Basic/6422/Horizontal")[0];
            });
        }

        /// <summary>The step screen now shown, once it is loaded.</summary>
        public T Screen<T>(int seconds = 20) where T : Form
        {
            return WaitFor(() => Ui(() => Main.MdiChildren.OfType<T>().FirstOrDefault(f => f.Visible && !f.IsDisposed)), typeof(T).Name, seconds);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>A finger's press and release on a control, as the touch screen sends them.</summary>
        public void Tap(Form screen, string control)
        {
            Ui(() =>
            {
                Control c = Field<Control>(screen, control);
                MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                Invoke(c, "OnMouseDown", args);
                Invoke(c, "OnMouseUp", args);
                if (!c.IsDisposed)
                {
                    Invoke(c, "OnClick", EventArgs.Empty);
                }
            });
        }

        public static void Invoke(Control c, string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { args });
        }

        /// <summary>Whether an image has been let go: a disposed one no longer tells its size.</summary>
        public static bool Disposed(System.Drawing.Image image)
        {
            try
            {
                return image.Width < 0;
            }
            catch (ArgumentException)
            {
                return true;
            }
        }

        /// <summary>Waits for the modal message, reads it and presses its OK.</summary>
        public string AnswerMessage()
        {
            frmMessageBox box = WaitFor(() => OpenForms().OfType<frmMessageBox>().FirstOrDefault(f => f.Visible), "a message");
            string text = (string)box.Invoke(new Func<string>(() => Field<Label>(box, "lblMessage").Text));
            Tap(box, "picOk");
            // Until ShowDialog returns, the kiosk's thread runs the message's own loop; closing the
            // main window inside it would leave Application.Run waiting forever.
            WaitFor(() => box.Modal ? null : box, "the message to close");
            return text;
        }

        /// <summary>Closes the main window as Alt+F4 does and waits for Main to return.</summary>
        public void Dispose()
        {
            if (!Ended)
            {
                try
                {
                    Ui(() => Main.Close());
                }
                catch (ObjectDisposedException)
                {
                }
                catch (InvalidOperationException)
                {
                }
            }
            Assert.True(thread.Join(20000), "Main did not return after the window closed");
            // The program's process ends here and takes its connection check with it; the test
            // process goes on, so the check of this kiosk is stopped by hand.
            Field<Thread>(Main, "monitorThread").Abort();
            // What the kiosk left on the thread pool (a print being spooled, a sale being posted)
            // would reach the next test's printer queue and server.
            WaitFor(() => BusyWorkers() <= busyWorkersAtStart ? "" : null, "the kiosk's background work to end", 60);
        }

        private static int BusyWorkers()
        {
            ThreadPool.GetMaxThreads(out int max, out int ports);
            ThreadPool.GetAvailableThreads(out int available, out ports);
            return max - available;
        }
    }
}
