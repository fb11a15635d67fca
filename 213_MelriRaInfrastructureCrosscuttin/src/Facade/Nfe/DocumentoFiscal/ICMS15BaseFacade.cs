/*
 * Builds one ICMS15 object holding both an own set and a retained set of quantity, ad rem percent
 * and value, and exposes it through Obter as the requested reference type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS15BaseFacade : IICMS15Facade
    {
        private readonly ICMS15 _iCMS15;

        public ICMS15BaseFacade(
            int origem,
            decimal percentualAdRem,
            decimal valorAdRem,
            decimal percentualAdRemRetido,
            decimal valorAdRemRetido,
            decimal quantidadeTributada,
            decimal quantidadeTributadaRetida
            )
        {
            // The retained trio goes to the Reten properties: quantidadeTributadaRetida to
            // qBCMonoReten, percentualAdRemRetido to adRemICMSReten and valorAdRemRetido to
            // vICMSMonoReten.
            _iCMS15 = new ICMS15()
            {
                orig = origem,
                qBCMono = quantidadeTributada,
                adRemICMS = percentualAdRem,
                vICMSMono = valorAdRem,
                qBCMonoReten = quantidadeTributadaRetida,
                adRemICMSReten = percentualAdRemRetido,
                vICMSMonoReten = valorAdRemRetido
            };
        }

        public TICMS15 Obter<TICMS15>() where TICMS15 : class
        {
            // Returns null for a type argument that ICMS15 cannot be converted to.
            return _iCMS15 as TICMS15;
        }
    }
}
