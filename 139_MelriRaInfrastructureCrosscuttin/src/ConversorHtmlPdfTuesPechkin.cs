/*
 * Converts an HTML string into A4 PDF bytes with TuesPechkin, the wkhtmltopdf wrapper. Every call
 * goes through one static converter, built once over an embedded toolset deployed to a temp
 * folder, so later calls reuse it.
 */
using System.Drawing.Printing;
using TuesPechkin;

namespace MelriRa.Infrastructure.Crosscutting.Boleto
{
    internal static class ConversorHtmlPdfTuesPechkin
    {
        /// <summary>
        /// Static, so the toolset is deployed once per process; the ThreadSafeConverter wrapper
        /// lets callers on different threads share it.
        /// </summary>
        private static readonly IConverter Conversor =
            new ThreadSafeConverter(
                new PdfToolset(
                    new WinAnyCPUEmbeddedDeployment(
                        new TempFolderDeployment())));

        private const double Zoom = 1.34;

        public static byte[] Converter(string html, string titulo)
        {
            var document = new HtmlToPdfDocument
            {
                GlobalSettings =
                {
                    DocumentTitle = titulo,
                    PaperSize = PaperKind.A4,
                    ProduceOutline = false
                },

                Objects =
                {
                    new ObjectSettings
                    {
                        // Adds tahoma as a fallback to each quoted "arial narrow" font family, so
                        // text still renders when that font is missing.
                        HtmlText = html.Replace("\"arial narrow\"", "\"arial narrow\", tahoma"),

                        ProduceExternalLinks = true,

                        LoadSettings =
                        {
                            ZoomFactor = Zoom,
                            ErrorHandling = LoadSettings.ContentErrorHandling.Ignore
                        },

                        WebSettings =
                        {
                            DefaultEncoding = "utf-8",
                            EnableIntelligentShrinking = true,
                            LoadImages = true,
                            PrintBackground = true,
                            PrintMediaType = false
                        }
                    }
                }
            };

            // The returned array holds the finished PDF.
            return Conversor.Convert(document);
        }
    }
}
