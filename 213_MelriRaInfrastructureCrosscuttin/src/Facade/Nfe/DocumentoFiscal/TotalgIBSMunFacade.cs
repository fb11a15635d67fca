/*
 * Holds the municipal IBS totals, made of the deferral, tax-return and municipal IBS amounts.
 * TotalgIBSFacade reads this group as gIBSMun.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgIBSMunFacade : ITotalgIBSMunFacade
    {
        private readonly gIBSMunTot _gIBSMun;

        public TotalgIBSMunFacade(decimal valorTotalDiferimento, decimal valorTotalDevolucaoTributos, decimal valorTotalIbsMunicipio)
        {
            _gIBSMun = new gIBSMunTot
            {
                vDif = valorTotalDiferimento,
                vDevTrib = valorTotalDevolucaoTributos,
                vIBSMun = valorTotalIbsMunicipio
            };
        }

        /// <summary>
        /// Returns the held group via as, so a type that does not match gives null.
        /// </summary>
        public TgIBSMun Obter<TgIBSMun>() where TgIBSMun : class
        {
            return _gIBSMun as TgIBSMun;
        }
    }
}
