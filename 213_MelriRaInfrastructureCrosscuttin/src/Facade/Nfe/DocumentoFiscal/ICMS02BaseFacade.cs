/*
 * Builds one ICMS02 object from an origin and three decimals and hands it out through Obter as the
 * requested reference type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS02BaseFacade : IICMS02Facade
    {
        private readonly ICMS02 _iCMS02;

        public ICMS02BaseFacade(int origem, decimal percentualAdRem, decimal valorAdRem, decimal qBcMono)
        {
            // Names differ from the target: percentualAdRem goes to adRemICMS, valorAdRem to
            // vICMSMono and qBcMono to qBCMono, all unchanged.
            _iCMS02 = new ICMS02()
            {
                orig = origem,
                qBCMono = qBcMono,
                adRemICMS = percentualAdRem,
                vICMSMono = valorAdRem
            };
        }

        public TICMS02 Obter<TICMS02>() where TICMS02 : class
        {
            return _iCMS02 as TICMS02;
        }
    }
}
