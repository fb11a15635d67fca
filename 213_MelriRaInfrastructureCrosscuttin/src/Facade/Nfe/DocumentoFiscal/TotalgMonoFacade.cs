/*
 * Holds the monophasic IBS/CBS totals group, built once from six decimals. Obter exposes that
 * group, and TotalIBSCBSFacade reads it to fill its gMono slot.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgMonoFacade : ITotalgMonoFacade
    {
        private readonly gMono _gMono;

        /// <summary>
        /// Parameters alternate IBS then CBS for each pair. The SujeitoRetencao values go to the
        /// Reten fields, and the Retido values go to the Ret fields.
        /// </summary>
        public TotalgMonoFacade(decimal valorTotalIbsMonofasico, decimal valorTotalCbsMonofasico, decimal valorTotalIbsMonofasicoSujeitoRetencao, decimal valorTotalCbsMonofasicoSujeitoRetencao, decimal valorTotalIbsMonofasicoRetido, decimal valorTotalCbsMonofasicoRetido)
        {
            _gMono = new gMono
            {
                vIBSMono = valorTotalIbsMonofasico,
                vCBSMono = valorTotalCbsMonofasico,
                vIBSMonoReten = valorTotalIbsMonofasicoSujeitoRetencao,
                vCBSMonoReten = valorTotalCbsMonofasicoSujeitoRetencao,
                vIBSMonoRet = valorTotalIbsMonofasicoRetido,
                vCBSMonoRet = valorTotalCbsMonofasicoRetido
            };
        }

        /// <summary>
        /// The as cast returns the held gMono, or null for a type it does not match.
        /// </summary>
        public TgMono Obter<TgMono>() where TgMono : class
        {
            return _gMono as TgMono;
        }
    }
}
