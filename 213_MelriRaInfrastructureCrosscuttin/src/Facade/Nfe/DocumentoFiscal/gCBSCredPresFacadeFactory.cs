using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCBSCredPresFacade.
    /// </summary>
    public class gCBSCredPresFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o _percentualCreditoPresumido.
        /// </summary>
        private decimal _percentualCreditoPresumido;

        /// <summary>
        /// Campo utilizado para armazenar o _valorCreditoPresumido.
        /// </summary>
        private decimal _valorCreditoPresumido;

        /// <summary>
        /// Campo utilizado para armazenar o _valorCreditoPresumidoCondicaoSuspensiva.
        /// </summary>
        private decimal _valorCreditoPresumidoCondicaoSuspensiva;

        /// <summary>
        /// Atribui o valor do PercentualCreditoPresumido.
        /// </summary>
        /// <param name="percentualCreditoPresumido">Valor do Percentual Credito Presumido.</param>
        /// <returns>Fábrica de gCBSCredPresFacadeFactory.</returns>
        public gCBSCredPresFacadeFactory SetarPercentualCreditoPresumido(decimal percentualCreditoPresumido)
        {
            // The percentage is stored as given. Its scale, such as 2.5 versus 0.025, must match
            // what gCBSCredPres expects.
            _percentualCreditoPresumido = percentualCreditoPresumido;
            return this;
        }

        /// <summary>
        /// Atribui o valor do ValorCreditoPresumido.
        /// </summary>
        /// <param name="valorCreditoPresumido">Valor do Valor Credito Presumido.</param>
        /// <returns>Fábrica de gCBSCredPresFacadeFactory.</returns>
        public gCBSCredPresFacadeFactory SetarValorCreditoPresumido(decimal valorCreditoPresumido)
        {
            // Each setter replaces the earlier value and returns the same builder. Any value left
            // unset is passed on as 0.
            _valorCreditoPresumido = valorCreditoPresumido;
            return this;
        }

        /// <summary>
        /// Atribui o valor do ValorCreditoPresumidoCondicaoSuspensiva.
        /// </summary>
        /// <param name="valorCreditoPresumidoCondicaoSuspensiva">Valor do Valor Credito Presumido em Condicao Suspensiva.</param>
        /// <returns>Fábrica de gCBSCredPresFacadeFactory.</returns>
        public gCBSCredPresFacadeFactory SetarValorCreditoPresumidoCondicaoSuspensiva(decimal valorCreditoPresumidoCondicaoSuspensiva)
        {
            // If this is not set, the amount under suspensive condition is 0 in the group.
            _valorCreditoPresumidoCondicaoSuspensiva = valorCreditoPresumidoCondicaoSuspensiva;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gCBSCredPresFacade.
        /// </summary>
        /// <returns>A instância do gCBSCredPresFacade.</returns>
        public IgCBSCredPresFacade Criar()
        {
            // A new facade is created on every call, so facades built earlier from this builder do
            // not change when it is set again.
            return new gCBSCredPresFacade(_percentualCreditoPresumido, _valorCreditoPresumido, _valorCreditoPresumidoCondicaoSuspensiva);
        }
    }
}
