/*
 * Wraps five decimal CBS totals in a gCBSTot group at construction. Obter exposes that group, and
 * TotalIBSCBSFacade reads it to fill its gCBS slot.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgCBSFacade : ITotalgCBSFacade
    {
        private readonly gCBSTot _gCBS;

        /// <summary>
        /// Values are stored as passed; no sums or signs are checked. Callers usually come through
        /// TotalgCbsFacadeFactory, where any unset value arrives as 0.
        /// </summary>
        public TotalgCBSFacade(decimal valorTotalDiferimento, decimal valorTotalDevolucaoTributos, decimal valorTotalCbs, decimal valorTotalCreditoPresumido, decimal valorTotalCreditoPresumidoCondicaoSuspensiva)
        {
            _gCBS = new gCBSTot
            {
                vDif = valorTotalDiferimento,
                vDevTrib = valorTotalDevolucaoTributos,
                vCBS = valorTotalCbs,
                vCredPres = valorTotalCreditoPresumido,
                vCredPresCondSus = valorTotalCreditoPresumidoCondicaoSuspensiva
            };
        }

        /// <summary>
        /// The as cast returns the held instance itself, or null when the requested type does not
        /// match.
        /// </summary>
        public TgCBS Obter<TgCBS>() where TgCBS : class
        {
            return _gCBS as TgCBS;
        }
    }
}
