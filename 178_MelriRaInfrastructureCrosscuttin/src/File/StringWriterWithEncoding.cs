/*
 * A StringWriter whose Encoding property reports the encoding passed to the constructor instead of
 * StringWriter's default UTF-16.
 */
using System.IO;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class StringWriterWithEncoding : StringWriter
    {
        public StringWriterWithEncoding(Encoding encoding)
        {
            Encoding = encoding;
        }

        public override Encoding Encoding { get; }
    }
}
