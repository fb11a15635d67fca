/*
 * Builds one ICMS53 object from an origin and six quantity, ad rem, operation and deferred values,
 * and exposes it through Obter as the requested reference type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ICMS53BaseFacade : IICMS53Facade
    {
        private readonly ICMS53 _iCMS53;

        public ICMS53BaseFacade(
            int origem,
            decimal quantidadeTributada,
            decimal percentualAdRem,
            decimal valorIcmsMonoOp,
            decimal percentualDiferimento,
            decimal valorIcmsDiferido,
            decimal valorAdRem
            )
        {
            // The parameter order differs from the property order. valorAdRem, last in the
            // signature, goes to vICMSMono, while valorIcmsMonoOp and valorIcmsDiferido go to
            // vICMSMonoOp and vICMSMonoDif.
            _iCMS53 = new ICMS53()
            {
                orig = origem,
                qBCMono = quantidadeTributada,
                vICMSMonoOp = valorIcmsMonoOp,
                pDif = percentualDiferimento,
                vICMSMonoDif = valorIcmsDiferido,
                adRemICMS = percentualAdRem,
                vICMSMono = valorAdRem
            };
        }

        public TICMS53 Obter<TICMS53>() where TICMS53 : class
        {
            return _iCMS53 as TICMS53;
        }
    }
}
