/*
 * Fluent builder for TotalgIBSUFFacade that keeps three state IBS totals. Each setter overwrites
 * its field and returns the builder, and Criar turns the current fields into a new facade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgIbsUfFacadeFactory
    {
        /// <summary>
        /// Defaults to 0, as do the other two fields, until their setters are called.
        /// </summary>
        private decimal _valorTotalDiferimento;
        private decimal _valorTotalDevolucaoTributos;
        private decimal _valorTotalIbsUf;

        public TotalgIbsUfFacadeFactory SetarValorTotalDiferimento(decimal valorTotalDiferimento)
        {
            _valorTotalDiferimento = valorTotalDiferimento;
            return this;
        }

        public TotalgIbsUfFacadeFactory SetarValorTotalDevolucaoTributos(decimal valorTotalDevolucaoTributos)
        {
            _valorTotalDevolucaoTributos = valorTotalDevolucaoTributos;
            return this;
        }

        public TotalgIbsUfFacadeFactory SetarValorTotalIbsUf(decimal valorTotalIbsUf)
        {
            _valorTotalIbsUf = valorTotalIbsUf;
            return this;
        }

        /// <summary>
        /// The order is deferral, tax return, then UF IBS; all three are decimals, so a mix-up
        /// would compile without error.
        /// </summary>
        public ITotalgIBSUFFacade Criar()
        {
            return new TotalgIBSUFFacade(_valorTotalDiferimento, _valorTotalDevolucaoTributos, _valorTotalIbsUf);
        }
    }
}
