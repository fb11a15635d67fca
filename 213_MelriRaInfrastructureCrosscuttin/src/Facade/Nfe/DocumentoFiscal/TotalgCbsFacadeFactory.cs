/*
 * Fluent builder for TotalgCBSFacade. Each Setar call stores one of the five CBS totals and
 * returns the same builder, so the calls chain in any order. Criar then passes the stored values
 * positionally to the facade constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgCbsFacadeFactory
    {
        /// <summary>
        /// All five fields default to 0. A total whose setter is never called therefore appears as
        /// 0 in the built group rather than being left out.
        /// </summary>
        private decimal _valorTotalDiferimento;
        private decimal _valorTotalDevolucaoTributos;
        private decimal _valorTotalCbs;
        private decimal _valorTotalCreditoPresumido;
        private decimal _valorTotalCreditoPresumidoCondicaoSuspensiva;

        /// <summary>
        /// Overwrites any earlier value; the last call before Criar wins.
        /// </summary>
        public TotalgCbsFacadeFactory SetarValorTotalDiferimento(decimal valorTotalDiferimento)
        {
            _valorTotalDiferimento = valorTotalDiferimento;
            return this;
        }

        public TotalgCbsFacadeFactory SetarValorTotalDevolucaoTributos(decimal valorTotalDevolucaoTributos)
        {
            _valorTotalDevolucaoTributos = valorTotalDevolucaoTributos;
            return this;
        }

        public TotalgCbsFacadeFactory SetarValorTotalCbs(decimal valorTotalCbs)
        {
            _valorTotalCbs = valorTotalCbs;
            return this;
        }

        public TotalgCbsFacadeFactory SetarValorTotalCreditoPresumido(decimal valorTotalCreditoPresumido)
        {
            _valorTotalCreditoPresumido = valorTotalCreditoPresumido;
            return this;
        }

        public TotalgCbsFacadeFactory SetarValorTotalCreditoPresumidoCondicaoSuspensiva(decimal valorTotalCreditoPresumidoCondicaoSuspensiva)
        {
            _valorTotalCreditoPresumidoCondicaoSuspensiva = valorTotalCreditoPresumidoCondicaoSuspensiva;
            return this;
        }

        /// <summary>
        /// The argument order here must match the TotalgCBSFacade constructor, because all five
        /// parameters are decimals. Fields are kept after the call, so building again reuses them.
        /// </summary>
        public ITotalgCBSFacade Criar()
        {
            return new TotalgCBSFacade(_valorTotalDiferimento,
                _valorTotalDevolucaoTributos,
                _valorTotalCbs, 
                _valorTotalCreditoPresumido, 
                _valorTotalCreditoPresumidoCondicaoSuspensiva
                );
        }
    }
}
