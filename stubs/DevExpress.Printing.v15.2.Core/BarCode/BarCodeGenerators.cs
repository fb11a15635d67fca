// Stand-in for the bar code symbologies of DevExpress.Printing.v15.2.Core (namespace
// DevExpress.XtraPrinting.BarCode): the settings a report's bar code control is given, held as set;
// no bar code is drawn.
namespace DevExpress.XtraPrinting.BarCode
{
    public abstract class BarCodeGeneratorBase
    {
    }

    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        public QRCodeCompactionMode CompactionMode { get; set; }
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; }
        public QRCodeVersion Version { get; set; }
    }

    public class Code128Generator : BarCodeGeneratorBase
    {
        public Code128Charset CharacterSet { get; set; }
    }

    public class ITF14Generator : BarCodeGeneratorBase
    {
        public float WideNarrowRatio { get; set; }
    }

    public enum QRCodeCompactionMode
    {
        Byte
    }

    public enum QRCodeErrorCorrectionLevel
    {
        L,
        M
    }

    public enum QRCodeVersion
    {
        AutoVersion,
        Version14
    }

    public enum Code128Charset
    {
        CharsetAuto
    }

    public enum BarCodeOrientation
    {
        Normal,
        RotateLeft,
        UpsideDown
    }
}
