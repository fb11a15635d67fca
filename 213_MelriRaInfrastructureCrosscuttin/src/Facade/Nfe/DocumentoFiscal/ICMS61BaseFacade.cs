/*
 * Builds one ICMS61 object from an origin and three previously retained values, and exposes it
 * through Obter as the requested reference type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS61BaseFacade : IICMS61Facade
    {
        private readonly ICMS61 _iCMS61;

        public ICMS61BaseFacade(int origem, decimal percentualAdRemRetidoAnteriormente, decimal valorAdRemRetidoAnteriormente, decimal quantidadeTributadaRetidaAnteriormente)
        {
            // quantidadeTributadaRetidaAnteriormente goes to qBCMonoRet, the percent to
            // adRemICMSRet and the value to vICMSMonoRet, all unchanged.
            _iCMS61 = new ICMS61()
            {
                orig = origem,
                qBCMonoRet = quantidadeTributadaRetidaAnteriormente,
                adRemICMSRet = percentualAdRemRetidoAnteriormente,
                vICMSMonoRet = valorAdRemRetidoAnteriormente
            };
        }

        public TICMS61 Obter<TICMS61>() where TICMS61:class
        {
            // Returns null for a type argument that ICMS61 cannot be converted to.
            return _iCMS61 as TICMS61;
        }
    }
}
