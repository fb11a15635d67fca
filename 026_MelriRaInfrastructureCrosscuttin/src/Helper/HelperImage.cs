using System.Drawing;
using System.IO;
using System.IO.Compression;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// Images as the suite stores them: gzip-compressed bytes.
    /// </summary>
    public static class HelperImage
    {
        /// <summary>
        /// Inflates gzip bytes; null for null.
        /// </summary>
        public static byte[] Decompress(this byte[] gzip)
        {
            if (gzip == null)
                return null;

            using (var stream = new GZipStream(new MemoryStream(gzip), CompressionMode.Decompress))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// The image the bytes hold; null for null or no bytes. Bytes that hold no image throw.
        /// </summary>
        public static Image ToImage(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;

            using (var memory = new MemoryStream(bytes))
                return new Bitmap(Image.FromStream(memory));
        }
    }
}
