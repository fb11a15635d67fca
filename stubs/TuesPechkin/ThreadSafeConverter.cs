// Stand-in for TuesPechkin's converter and its wkhtmltopdf deployment (not served). The renderer is not
// rebuilt: a conversion gives a valid PDF of one blank A4 page carrying the document's title, one at a
// time as the thread-safe converter does.
namespace TuesPechkin
{
    public interface IConverter
    {
        byte[] Convert(HtmlToPdfDocument document);
    }

    public interface IToolset
    {
    }

    public interface IDeployment
    {
    }

    public class TempFolderDeployment : IDeployment
    {
    }

    public class WinAnyCPUEmbeddedDeployment : IDeployment
    {
        public WinAnyCPUEmbeddedDeployment(IDeployment physical)
        {
        }
    }

    public class PdfToolset : IToolset
    {
        public PdfToolset(IDeployment deployment)
        {
        }
    }

    public class ThreadSafeConverter : IConverter
    {
        private readonly object conversao = new object();

        public ThreadSafeConverter(IToolset toolset)
        {
        }

        public byte[] Convert(HtmlToPdfDocument document)
        {
            lock (conversao)
                return PdfEmBranco.Gerar(document.GlobalSettings.DocumentTitle);
        }
    }
}
