// Stand-in for RawPrint.Printer (not served), which sends a raw job to a printer through the Windows
// spooler: a device, not rebuilt. The job is read to its end, as the spooler takes it, and goes nowhere.
using System.IO;

namespace RawPrint
{
    public class Printer
    {
        public void PrintRawStream(string printer, Stream stream, string documentName)
        {
            stream.CopyTo(Stream.Null);
        }
    }
}
