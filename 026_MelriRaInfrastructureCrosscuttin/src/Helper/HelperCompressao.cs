using System.IO;
using System.IO.Compression;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// Zip archives of files.
    /// </summary>
    public static class HelperCompressao
    {
        /// <summary>
        /// A zip archive, in memory, holding the file under its own name.
        /// </summary>
        public static byte[] ZipFile(string caminho)
        {
            using (var memoria = new MemoryStream())
            {
                using (var zip = new ZipArchive(memoria, ZipArchiveMode.Create, true))
                using (var entrada = zip.CreateEntry(Path.GetFileName(caminho)).Open())
                using (var arquivo = System.IO.File.OpenRead(caminho))
                {
                    arquivo.CopyTo(entrada);
                }

                return memoria.ToArray();
            }
        }
    }
}
