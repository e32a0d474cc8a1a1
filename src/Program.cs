/*
 * Starts the application. It refuses a second instance, initializes EDSDK, opens the first camera
 * found, wires the SDK's property, object and state callbacks to a CameraController, and runs the
 * main form as an observer of the camera model. Each setup step runs only while err is still
 * EDS_ERR_OK, so the first failure skips the rest and a message is shown. The controller handle is
 * freed after the form closes. Then the camera is released, and the SDK is terminated only if
 * initialization succeeded. WriteLog appends lines to a daily log file.
 */
using EDSDKLib;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BraneVia
{
    static class Program
    {

        [STAThread]
        static void Main()
        {
            if (IsExistProcess(Process.GetCurrentProcess().ProcessName))
            {
                MessageBox.Show("이미실행중입니다.");
                return;
            }

            //EDSDK 초기화
            uint err = EDSDK.EdsInitializeSDK();
            // Kept apart from err, which later steps overwrite, so that EdsTerminateSDK runs
            // whenever initialization succeeded, whatever fails afterwards.
            bool bIsSDKLoaded = false;
            if (err == EDSDK.EDS_ERR_OK)
            {
                bIsSDKLoaded = true;
            }
            
            //camera search
            IntPtr cameraList = IntPtr.Zero;
            if (err == EDSDK.EDS_ERR_OK)
            {
                err = EDSDK.EdsGetCameraList(out cameraList);
            }

            //Select the camera.
            IntPtr camera = IntPtr.Zero;
            EDSDK.EdsDeviceInfo deviceInfo;
            if (err == EDSDK.EDS_ERR_OK)
            {
                int count = 0;
                err = EDSDK.EdsGetChildCount(cameraList, out count);
                if (count == 0)
                {
                    // An empty list becomes EDS_ERR_DEVICE_NOT_FOUND, so all later steps are
                    // skipped.
                    err = EDSDK.EDS_ERR_DEVICE_NOT_FOUND;
                }
            }

            camera = IntPtr.Zero;
            if (err == EDSDK.EDS_ERR_OK)
            {
                // Only the first camera, index 0, is used even when several are connected.
                err = EDSDK.EdsGetChildAtIndex(cameraList, 0, out camera);
            }

            if (err == EDSDK.EDS_ERR_OK)
            {
                err = EDSDK.EdsGetDeviceInfo(camera, out deviceInfo);
                // A successful call that still leaves a zero camera handle is treated as no
                // device.
                if (err == EDSDK.EDS_ERR_OK && camera == IntPtr.Zero)
                {
                    err = EDSDK.EDS_ERR_DEVICE_NOT_FOUND;
                }
            }

            // The list is released whether or not a camera was taken from it; the camera handle
            // itself is released at the end of Main.
            if (cameraList != IntPtr.Zero)
            {
                EDSDK.EdsRelease(cameraList);
            }

            CameraModel model = null;
            if (err == EDSDK.EDS_ERR_OK)
            {
                model = new CameraModel(camera);
            }


            if (err != EDSDK.EDS_ERR_OK)
            {
                MessageBox.Show("Cannot detect camera");
            }

            // The delegates live in locals kept reachable by GC.KeepAlive after the message loop,
            // so the native side never calls a collected delegate while the form runs.
            EDSDK.EdsPropertyEventHandler handler
                = new EDSDK.EdsPropertyEventHandler(CameraEventListener.HandlePropertyEvent);
            EDSDK.EdsObjectEventHandler objHandler
                = new EDSDK.EdsObjectEventHandler(CameraEventListener.HandleObjectEvent);
            EDSDK.EdsStateEventHandler stateEvent
                = new EDSDK.EdsStateEventHandler(CameraEventListener.HandleStateEvent);

            if (err == EDSDK.EDS_ERR_OK)
            {
                CameraController controller = new CameraController(ref model);
                // The handle keeps the controller alive and turns it into an IntPtr that each
                // callback receives as its context, from which CameraEventListener can get the
                // controller back. It is freed only after the message loop ends.
                GCHandle gch = GCHandle.Alloc(controller);
                IntPtr parent = GCHandle.ToIntPtr(gch);

                if (err == EDSDK.EDS_ERR_OK)
                {
                    err = EDSDK.EdsSetPropertyEventHandler
                        (camera, EDSDK.PropertyEvent_All, handler, parent);
                }

                if (err == EDSDK.EDS_ERR_OK)
                {
                    err = EDSDK.EdsSetObjectEventHandler
                        (camera, EDSDK.ObjectEvent_All, objHandler, parent);
                }

                if (err == EDSDK.EDS_ERR_OK)
                {
                    err = EDSDK.EdsSetCameraStateEventHandler
                        (camera, EDSDK.StateEvent_All, stateEvent, parent);
                }

                controller.Run();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                IObserver fm = new frmMain(ref controller);

                // Added before the loop starts, so the form gets model notifications for as long
                // as it runs.
                model.Add(ref fm);
                Application.Run((frmMain)fm);

                gch.Free();
            }

            GC.KeepAlive(handler);
            GC.KeepAlive(objHandler);
            GC.KeepAlive(stateEvent);

            if (camera != IntPtr.Zero)
            {
                EDSDK.EdsRelease(camera);
            }

            if (bIsSDKLoaded)
            {
                EDSDK.EdsTerminateSDK();
            }
        }

        /// <summary>
        /// The current process is in the list too, so its own name always matches once. A second
        /// match means another instance is running: cnt goes 1, then 2, and true is returned.
        /// </summary>
        static bool IsExistProcess(string processName)
        {
            Process[] aryProcesses = Process.GetProcesses();
            int cnt = 0;
            foreach (Process tempProcess in aryProcesses)
            {
                string tempName;
                try
                {
                    tempName = tempProcess.ProcessName;
                }
                catch (InvalidOperationException)
                {
                    continue;// ended while the list was read: not this program
                }
                if (tempName == processName)
                {
                    cnt++;
                    if (cnt > 1)
                    {
                        return true;//이미실행되어있음
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Appends a line with the time, calling file and line, filled in at the call site by the
        /// Caller attributes, to ./Log/yyyyMMdd.log, one file per day. If the file cannot be
        /// opened, for example when the Log folder is absent, the error goes only to the console.
        /// </summary>
        public static void WriteLog(string message, [CallerFilePath] string fileName = "", [CallerLineNumber] int lineNumber = 0)
        {
            DateTime now = DateTime.Now;
            string path = string.Format("./Log/{0}.log", now.ToString("yyyyMMdd"));
            try
            {
                StreamWriter sw = new StreamWriter(path, true);
                string time = now.ToString("HH:mm:ss");
                sw.WriteLine(string.Format("{0}: [file : {1}], [line : {2}], {3}", time, fileName, lineNumber, message));
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }
    }
}
