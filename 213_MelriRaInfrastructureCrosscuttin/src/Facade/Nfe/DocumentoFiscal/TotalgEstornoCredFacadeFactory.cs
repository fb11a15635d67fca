/*
 * Fluent builder for TotalgEstornoCredFacade. It keeps the IBS and CBS reversed totals, which stay
 * 0 when their setters are skipped. Criar builds a new facade from the current values on every
 * call.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgEstornoCredFacadeFactory
    {
        private decimal _valorTotalIbsEstornado;
        private decimal _valorTotalCbsEstornado;

        public TotalgEstornoCredFacadeFactory SetarValorTotalIbsEstornado(decimal valorTotalIbsEstornado)
        {
            _valorTotalIbsEstornado = valorTotalIbsEstornado;
            return this;
        }

        public TotalgEstornoCredFacadeFactory SetarValorTotalCbsEstornado(decimal valorTotalCbsEstornado)
        {
            _valorTotalCbsEstornado = valorTotalCbsEstornado;
            return this;
        }

        /// <summary>
        /// The IBS value goes first and the CBS value second; swapping the setters' values would go
        /// unnoticed because both are decimals.
        /// </summary>
        public ITotalgEstornoCredFacade Criar()
        {
            return new TotalgEstornoCredFacade(_valorTotalIbsEstornado, _valorTotalCbsEstornado);
        }
    }
}
