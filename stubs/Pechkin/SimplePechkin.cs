// Stand-in for Pechkin's converter and settings (not served): the settings are held as they are set,
// and a conversion is handed to the TuesPechkin stand-in, which gives a blank PDF page with the title.
using TuesPechkin;

namespace Pechkin
{
    public class GlobalConfig
    {
        public enum OutputFormat
        {
            Pdf
        }

        public OutputFormat Format { get; private set; }
        public string DocumentTitle { get; private set; }

        public GlobalConfig SetOutputFormat(OutputFormat format)
        {
            Format = format;
            return this;
        }

        public GlobalConfig SetDocumentTitle(string title)
        {
            DocumentTitle = title;
            return this;
        }
    }

    public class ObjectConfig
    {
        private readonly ObjectSettings settings = new ObjectSettings();

        public ObjectConfig SetLoadImages(bool value)
        {
            settings.WebSettings.LoadImages = value;
            return this;
        }

        public ObjectConfig SetZoomFactor(double value)
        {
            settings.LoadSettings.ZoomFactor = value;
            return this;
        }

        public ObjectConfig SetIntelligentShrinking(bool value)
        {
            settings.WebSettings.EnableIntelligentShrinking = value;
            return this;
        }

        public ObjectConfig SetPrintBackground(bool value)
        {
            settings.WebSettings.PrintBackground = value;
            return this;
        }

        public ObjectConfig SetScreenMediaType(bool value)
        {
            settings.WebSettings.PrintMediaType = !value;
            return this;
        }

        public ObjectConfig SetCreateExternalLinks(bool value)
        {
            settings.ProduceExternalLinks = value;
            return this;
        }

        internal ObjectSettings Settings(string html)
        {
            settings.HtmlText = html;
            return settings;
        }
    }

    public class SimplePechkin
    {
        private static readonly IConverter Conversor = new ThreadSafeConverter(new PdfToolset(new TempFolderDeployment()));
        private readonly GlobalConfig globalConfig;

        public SimplePechkin(GlobalConfig globalConfig)
        {
            this.globalConfig = globalConfig;
        }

        public byte[] Convert(ObjectConfig objectConfig, string html)
        {
            // Only the document title is carried over from the global settings, so the format set
            // with SetOutputFormat never reaches the converter; Pechkin passes its whole global
            // configuration on to the conversion.
            var documento = new HtmlToPdfDocument { GlobalSettings = { DocumentTitle = globalConfig.DocumentTitle }, Objects = { objectConfig.Settings(html) } };
            return Conversor.Convert(documento);
        }
    }
}
