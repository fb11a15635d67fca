/*
 * Wraps the nfeProc element found inside a download response's procNFe, reusing the NFeProc type
 * from the NotaFiscal namespace.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DownloadNotaFiscal
{
    public class ProcNFe
    {
        [XmlElement(ElementName = "nfeProc")]
        public NFeProc nfeProc { get; set; }
    }
}
