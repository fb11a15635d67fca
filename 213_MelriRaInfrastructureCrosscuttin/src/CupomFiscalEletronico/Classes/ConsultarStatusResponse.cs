/*
 * Holds a result string and a VersaoLayoutXml value, both taken from the constructor and
 * read-only. No parsing or validation happens here.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class ConsultarStatusResponse
    {
        public ConsultarStatusResponse(string resultado, VersaoLayoutXml versaoLayout)
        {
            Resultado = resultado;
            VersaoLayout = versaoLayout;
        }

        public string Resultado { get; }
        public VersaoLayoutXml VersaoLayout { get; }
    }
}
