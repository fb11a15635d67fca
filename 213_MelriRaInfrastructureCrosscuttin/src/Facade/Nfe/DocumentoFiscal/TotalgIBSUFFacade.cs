/*
 * Holds the state-level IBS totals, made of the deferral, tax-return and UF IBS amounts.
 * TotalgIBSFacade reads this group as gIBSUF.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgIBSUFFacade : ITotalgIBSUFFacade
    {
        private readonly gIBSUFTot _gIBSUF;

        public TotalgIBSUFFacade(decimal valorTotalDiferimento, decimal valorTotalDevolucaoTributos, decimal valorTotalIbsUf)
        {
            _gIBSUF = new gIBSUFTot
            {
                vDif = valorTotalDiferimento,
                vDevTrib = valorTotalDevolucaoTributos,
                vIBSUF = valorTotalIbsUf
            };
        }

        /// <summary>
        /// Returns the held group via as; a type that does not match yields null.
        /// </summary>
        public TgIBSUF Obter<TgIBSUF>() where TgIBSUF : class
        {
            return _gIBSUF as TgIBSUF;
        }
    }
}
