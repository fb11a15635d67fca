/*
 * Declares a class with only an empty parameterless constructor; it holds no state and maps no
 * XML.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ImportacaoXml
{
    public class ObjetoImportacaoXmlNFe
    {
        public ObjetoImportacaoXmlNFe()
        {

        }
    }
}
