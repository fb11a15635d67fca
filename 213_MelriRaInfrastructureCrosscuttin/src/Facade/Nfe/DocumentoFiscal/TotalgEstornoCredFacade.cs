/*
 * Holds a credit-reversal totals group with the IBS and CBS reversed amounts. The group is built
 * once at construction and exposed through Obter, which TotalIBSCBSFacade uses to fill its
 * gEstornoCred slot.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgEstornoCredFacade : ITotalgEstornoCredFacade
    {
        private readonly gEstornoCredTot _gEstornoCred;

        public TotalgEstornoCredFacade(decimal valorTotalIbsEstornado, decimal valorTotalCbsEstornado)
        {
            _gEstornoCred = new gEstornoCredTot
            {
                vIBSEstCred = valorTotalIbsEstornado,
                vCBSEstCred = valorTotalCbsEstornado
            };
        }

        /// <summary>
        /// Returns the held group through as, giving null for a type it does not match.
        /// </summary>
        public TgEstornoCred Obter<TgEstornoCred>() where TgEstornoCred : class
        {
            return _gEstornoCred as TgEstornoCred;
        }
    }
}
