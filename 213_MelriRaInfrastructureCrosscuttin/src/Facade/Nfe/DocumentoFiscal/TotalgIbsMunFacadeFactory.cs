/*
 * Fluent builder for TotalgIBSMunFacade that stores three municipal IBS totals. Criar may be
 * called at any point, including before any setter, and it uses whatever values are present at
 * that time.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgIbsMunFacadeFactory
    {
        /// <summary>
        /// These fields default to 0, so a skipped setter yields 0 in the built group.
        /// </summary>
        private decimal _valorTotalDiferimento;
        private decimal _valorTotalDevolucaoTributos;
        private decimal _valorTotalIbsMunicipio;

        public TotalgIbsMunFacadeFactory SetarValorTotalDiferimento(decimal valorTotalDiferimento)
        {
            _valorTotalDiferimento = valorTotalDiferimento;
            return this;
        }

        public TotalgIbsMunFacadeFactory SetarValorTotalDevolucaoTributos(decimal valorTotalDevolucaoTributos)
        {
            _valorTotalDevolucaoTributos = valorTotalDevolucaoTributos;
            return this;
        }

        public TotalgIbsMunFacadeFactory SetarValorTotalIbsMunicipio(decimal valorTotalIbsMunicipio)
        {
            _valorTotalIbsMunicipio = valorTotalIbsMunicipio;
            return this;
        }

        /// <summary>
        /// Passes the values in the order deferral, tax return, municipal IBS, which is the order
        /// the constructor expects.
        /// </summary>
        public ITotalgIBSMunFacade Criar()
        {
            return new TotalgIBSMunFacade(_valorTotalDiferimento, _valorTotalDevolucaoTributos, _valorTotalIbsMunicipio);
        }
    }
}
