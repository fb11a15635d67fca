/*
 * Builds one ICMS40 object from an origin, a CST code and the Deson group, and exposes it through
 * Obter as the requested reference type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS40BaseFacade : IICMS40Facade
    {
        private readonly ICMS40 _iCMS40;

        public ICMS40BaseFacade(
            int origem,
            int codigoCSOCNCST,
            decimal impostoDesonerado,
            int codigoMotivoImpostoDesonerado,
            int indicadorDesoneracao
            )
        {
            // Of the facades shown, this is the only one that sets CST, taking it from
            // codigoCSOCNCST. impostoDesonerado goes to vICMSDeson and
            // codigoMotivoImpostoDesonerado to motDesICMS.
            _iCMS40 = new ICMS40()
            {
                orig = origem,
                CST = codigoCSOCNCST,
                vICMSDeson = impostoDesonerado,
                motDesICMS = codigoMotivoImpostoDesonerado,
                indDeduzDeson = indicadorDesoneracao
            };
        }

        public TICMS40 Obter<TICMS40>() where TICMS40 : class
        {
            return _iCMS40 as TICMS40;
        }
    }
}
