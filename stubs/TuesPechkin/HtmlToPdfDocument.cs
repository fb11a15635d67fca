// Stand-in for the document settings of TuesPechkin (not served): what the code sets on a document to
// convert, held as it is set.
using System.Collections.Generic;
using System.Drawing.Printing;

namespace TuesPechkin
{
    public class HtmlToPdfDocument
    {
        public GlobalSettings GlobalSettings { get; } = new GlobalSettings();
        public List<ObjectSettings> Objects { get; } = new List<ObjectSettings>();
    }

    public class GlobalSettings
    {
        public string DocumentTitle { get; set; }
        public PaperKind PaperSize { get; set; }
        public bool ProduceOutline { get; set; }
    }

    public class ObjectSettings
    {
        public string HtmlText { get; set; }
        public bool ProduceExternalLinks { get; set; }
        public LoadSettings LoadSettings { get; } = new LoadSettings();
        public WebSettings WebSettings { get; } = new WebSettings();
    }

    public class LoadSettings
    {
        /// <summary>
        /// Only Ignore is defined here, while wkhtmltopdf's load error handling also accepts abort
        /// and skip.
        /// </summary>
        public enum ContentErrorHandling
        {
            Ignore
        }

        public double ZoomFactor { get; set; }
        public ContentErrorHandling ErrorHandling { get; set; }
    }

    public class WebSettings
    {
        public string DefaultEncoding { get; set; }
        public bool EnableIntelligentShrinking { get; set; }
        public bool LoadImages { get; set; }
        public bool PrintBackground { get; set; }
        public bool PrintMediaType { get; set; }
    }
}
