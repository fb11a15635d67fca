// Stand-in for the export options of DevExpress.Printing.v15.2.Core (namespace DevExpress.XtraPrinting):
// they hold what the code sets; the stand-in exports write nothing with them.
using System.Drawing.Imaging;

namespace DevExpress.XtraPrinting
{
    public class PdfExportOptions
    {
        public PdfPasswordSecurityOptions PasswordSecurityOptions { get; } = new PdfPasswordSecurityOptions();
    }

    public class PdfPasswordSecurityOptions
    {
        public string OpenPassword { get; set; }
    }

    public class ImageExportOptions
    {
        public int Resolution { get; set; }
        public ImageFormat Format { get; set; }
    }
}
