using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Media.Imaging;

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
    
        /// <summary>
        /// The WPF image as a drawing image (through PNG); null for null.
        /// </summary>
        public static Image ToImage(this BitmapSource imagem)
        {
            if (imagem == null)
                return null;

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(imagem));
            using (var memory = new MemoryStream())
            {
                encoder.Save(memory);
                return memory.ToArray().ToImage();
            }
        }
}
}
