/*
 * Applies independent OpenCV adjustments (grayscale, brighten, darken, box blur and a
 * contrast-style sharpen) to a source Mat, returning a new Mat that the caller owns. The exception
 * is that the brighten and darken methods hand back the source itself for single-channel input.
 */
using OpenCvSharp;

namespace BraneVia
{
    public class Filter
    {
        /// <summary>
        /// 컬러사진을 흑백사진으로 전환
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public Mat getGrayImage(Mat src)
        {
            using Mat temp_image1 = new Mat(src.Size(), MatType.CV_8UC4);
            using Mat temp_image2 = new Mat(src.Size(), MatType.CV_8UC4);
            Cv2.CvtColor(src, temp_image1, ColorConversionCodes.BGR2GRAY);
            Cv2.CvtColor(temp_image1, temp_image2, ColorConversionCodes.GRAY2BGR);
            Mat dst_image = new Mat(src.Size(), MatType.CV_8UC4);
            // Going from gray to BGR to BGRA yields four channels whose three colour channels are
            // equal.
            Cv2.CvtColor(temp_image2, dst_image, ColorConversionCodes.BGR2BGRA);

            return dst_image;
        }

        /// <summary>
        /// 이미지를 밝게
        /// </summary>
        /// <param name="src"></param>
        /// <param name="byteValue"></param>
        /// <returns></returns>
        public Mat getBrightImage(Mat src, byte byteValue)
        {
            // One-channel input is returned as the same instance, not a copy.
            if (src.Channels() == 1) { return src; }
            Mat temp_image = src.Clone();
            // 8-bit addition saturates, so 250 plus 10 stays 255.
            Cv2.Add(src, byteValue, temp_image);

            return temp_image;
        }

        /// <summary>
        /// 이미지를 어둡게
        /// </summary>
        /// <param name="src"></param>
        /// <param name="byteValue"></param>
        /// <returns></returns>
        public Mat getDarkImage(Mat src, byte byteValue)
        {
            if (src.Channels() == 1) { return src; }
            Mat temp_image = src.Clone();
            // Subtraction saturates at zero instead of wrapping.
            Cv2.Subtract(src, byteValue, temp_image);

            return temp_image;
        }

        /// <summary>
        /// 이미지를 흐릿하게
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public Mat getBlurImage(Mat src)
        {
            Mat temp_image = new Mat();
            // Each output pixel is the mean of a 10×10 neighbourhood.
            Cv2.Blur(src, temp_image, new OpenCvSharp.Size(10, 10));

            return temp_image;

        }

        /// <summary>
        /// 이미지를 선명하게
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public Mat getSharpImage(Mat src)
        {
            float scale = 0.3f;
            // A first-channel value of 200 becomes 200 + 72 × 0.3 ≈ 222.
            return src + (src - (Scalar)128) * scale;
        }  
    }
}
