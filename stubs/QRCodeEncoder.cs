// Replacement for ThoughtWorks.QRCode's QRCodeEncoder (no registry serves that library); not the
// real thing. It hands the work on to the QRCoder package and keeps only what frmPrint and
// frmPrintPreview use.
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE
        {
            BYTE
        }

        public enum ERROR_CORRECTION
        {
            H
        }

        public ENCODE_MODE QRCodeEncodeMode { get; set; }
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        // 모듈 하나의 픽셀 수
        public int QRCodeScale { get; set; }

        // The symbol's version (1-40); the data must fit it, otherwise Encode throws.
        public int QRCodeVersion { get; set; }

        // The text goes in byte mode as UTF-8. The image is the module grid only, one module
        // QRCodeScale pixels wide: version 7 (45x45) at scale 4 gives 180x180.
        public Image Encode(string content)
        {
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.H, true, false, QRCodeGenerator.EciMode.Default, QRCodeVersion))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale, Color.Black, Color.White, false);
            }
        }
    }
}
