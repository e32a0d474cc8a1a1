using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BraneVia
{
    /// <summary>
    /// OpenCV's native library (libOpenCvSharpExtern.so) carries its own libjpeg (version 70) and
    /// System.Drawing's libgdiplus the system's (version 62); the one loaded first answers both.
    /// WinForms brings libgdiplus first, so OpenCV would then fail every JPEG: Cv2.ImRead gives an
    /// empty Mat and Cv2.ImWrite ends the process. Loaded with RTLD_DEEPBIND, OpenCV takes its own.
    /// Call it once the window is up (WinForms' GTK 2 must come before OpenCV's GTK 3) and before
    /// the first OpenCV call. Only Linux needs it.
    /// </summary>
    static class NativeLibraries
    {
        private const int RTLD_LAZY = 0x0001;
        private const int RTLD_DEEPBIND = 0x0008;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        public static void LoadOpenCv()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libOpenCvSharpExtern.so"), RTLD_LAZY | RTLD_DEEPBIND);
            }
        }
    }
}
