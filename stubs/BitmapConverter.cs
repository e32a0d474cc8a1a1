// Replacement for OpenCvSharp4.Extensions' BitmapConverter (no registry serves it for this
// build); not the real thing. Only the Mat -> Bitmap direction that the screens use.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OpenCvSharp.Extensions
{
    public static class BitmapConverter
    {
        // CV_8UC1 -> 8bpp gray, CV_8UC3 -> 24bpp RGB, CV_8UC4 -> 32bpp ARGB (alpha kept). OpenCV's
        // BGR(A) byte order is the order GDI+ keeps in memory, so each row is copied as it is.
        public static Bitmap ToBitmap(this Mat src)
        {
            PixelFormat format;
            if (src.Type() == MatType.CV_8UC1)
            {
                format = PixelFormat.Format8bppIndexed;
            }
            else if (src.Type() == MatType.CV_8UC3)
            {
                format = PixelFormat.Format24bppRgb;
            }
            else if (src.Type() == MatType.CV_8UC4)
            {
                format = PixelFormat.Format32bppArgb;
            }
            else
            {
                throw new NotSupportedException(string.Format("Mat type {0} is not supported", src.Type()));
            }

            int width = src.Width;
            int height = src.Height;
            Bitmap dst = new Bitmap(width, height, format);

            if (format == PixelFormat.Format8bppIndexed)
            {
                ColorPalette palette = dst.Palette;
                for (int i = 0; i < 256; i++)
                {
                    palette.Entries[i] = Color.FromArgb(i, i, i);
                }
                dst.Palette = palette;
            }

            // Bitmap rows are padded to 4 bytes and a sub-Mat's rows are apart by its parent's
            // step, so the rows are copied one by one.
            BitmapData bd = dst.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, format);
            try
            {
                int rowBytes = width * src.ElemSize();
                byte[] row = new byte[rowBytes];
                for (int y = 0; y < height; y++)
                {
                    Marshal.Copy(src.Ptr(y), row, 0, rowBytes);
                    Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, rowBytes);
                }
            }
            finally
            {
                dst.UnlockBits(bd);
            }

            return dst;
        }
    }
}
