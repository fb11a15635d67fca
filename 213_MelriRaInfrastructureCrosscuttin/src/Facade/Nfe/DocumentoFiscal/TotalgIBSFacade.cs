/*
 * Assembles the IBS totals group from three decimals and two nested groups. The nested groups come
 * from the UF and municipal facades. TotalIBSCBSFacade later reads the result into its gIBS slot.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgIBSFacade : ITotalgIBSFacade
    {
        private readonly gIBSTot _gIBS;

        public TotalgIBSFacade(ITotalgIBSUFFacade totalgIbsUfFacade, ITotalgIBSMunFacade totalgIbsMunFacade, decimal totalIbs, decimal totalCreditoPresumido, decimal totalCreditoPresumidoCondicaoSuspensiva)
        {
            // A null UF or municipal facade leaves gIBSUF or gIBSMun null. vIBS is stored as
            // passed and is not computed from the two nested groups.
            _gIBS = new gIBSTot
            {
                gIBSUF = totalgIbsUfFacade?.Obter<gIBSUFTot>(),
                gIBSMun = totalgIbsMunFacade?.Obter<gIBSMunTot>(),
                vIBS = totalIbs,
                vCredPres = totalCreditoPresumido,
                vCredPresCondSus = totalCreditoPresumidoCondicaoSuspensiva
            };
        }

        /// <summary>
        /// The as cast yields the held gIBSTot, or null when the requested type does not match.
        /// </summary>
        public TgIBSTot Obter<TgIBSTot>() where TgIBSTot : class
        {
            return _gIBS as TgIBSTot;
        }
    }
}
