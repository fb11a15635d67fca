/*
 * Finds a report's controls by name through a depth-first walk of its controls, bands and
 * sub-bands. It also builds a gzip-compressed PNG for logo tests.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace Suite.Tests.Report
{
    /// <summary>
    /// Reads a report's bands and controls by the names its designer code gives them, and makes the
    /// compressed logo the suite stores for a company.
    /// </summary>
    internal static class Relatorios
    {
        /// <summary>
        /// Single throws when no control, or more than one, carries the name, and the cast throws
        /// when the match is not a T.
        /// </summary>
        public static T Controle<T>(XRControl relatorio, string nome) where T : XRControl
            => (T)Todos(relatorio).Single(x => x.Name == nome);

        public static XRControl Controle(XRControl relatorio, string nome) => Controle<XRControl>(relatorio, nome);

        /// <summary>
        /// Yields the control before its descendants: its Controls first, then its Bands for a
        /// report, then its SubBands for a band, each walked the same way.
        /// </summary>
        private static IEnumerable<XRControl> Todos(XRControl controle)
        {
            yield return controle;
            IEnumerable<XRControl> filhos = controle.Controls;
            if (controle is XtraReportBase relatorio)
                filhos = filhos.Concat(relatorio.Bands);
            if (controle is Band banda)
                filhos = filhos.Concat(banda.SubBands);
            foreach (var filho in filhos)
                foreach (var item in Todos(filho))
                    yield return item;
        }

        public static byte[] LogotipoComprimido()
        {
            using (var imagem = new Bitmap(4, 2))
            using (var png = new MemoryStream())
            {
                imagem.Save(png, ImageFormat.Png);
                using (var comprimido = new MemoryStream())
                {
                    // The gzip stream is disposed before ToArray so its last block and footer
                    // reach the buffer; reading it earlier would give a truncated stream.
                    using (var gzip = new GZipStream(comprimido, CompressionMode.Compress))
                        gzip.Write(png.ToArray(), 0, (int)png.Length);
                    return comprimido.ToArray();
                }
            }
        }
    }
}
