/*
 * Inflates a gzip-compressed byte array into its raw bytes as an extension method. It copies the
 * gzip stream through a 4096-byte buffer into a memory stream until nothing more can be read.
 */
using System.IO;
using Ionic.Zlib;

namespace CardapioService.Helper
{
    public static class HelperImage
    {
        public static byte[] Decompress(this byte[] gzip)
        {
            using (GZipStream stream = new GZipStream(new MemoryStream(gzip), CompressionMode.Decompress))
            {
                const int size = 4096;
                byte[] buffer = new byte[size];
                using (MemoryStream memory = new MemoryStream())
                {
                    int count = 0;
                    do
                    {
                        // Read may return fewer than 4096 bytes, so only count bytes are copied; a
                        // zero result means end of stream and ends the loop.
                        count = stream.Read(buffer, 0, size);
                        if (count > 0)
                        {
                            memory.Write(buffer, 0, count);
                        }
                    }
                    while (count > 0);

                    return memory.ToArray();
                }
            }
        }
    }
}
