using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gEstornoCredFacade.
    /// </summary>
    public class gEstornoCredFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o _valorIbsASerEstornado.
        /// </summary>
        private decimal _valorIbsASerEstornado;

        /// <summary>
        /// Campo utilizado para armazenar o _valorCbsASerEstornado.
        /// </summary>
        private decimal _valorCbsASerEstornado;

        /// <summary>
        /// Atribui o valor do ValorIbsASerEstornado.
        /// </summary>
        /// <param name="valorIbsASerEstornado">Valor do ValorIbsASerEstornado.</param>
        /// <returns>Fábrica de gEstornoCredFacadeFactory.</returns>
        public gEstornoCredFacadeFactory SetarValorIbsASerEstornado(decimal valorIbsASerEstornado)
        {
            // This replaces any earlier IBS amount. If it is unset, 0 is used.
            _valorIbsASerEstornado = valorIbsASerEstornado;
            return this;
        }

        /// <summary>
        /// Atribui o valor do ValorCbsASerEstornado.
        /// </summary>
        /// <param name="valorCbsASerEstornado">Valor do ValorCbsASerEstornado.</param>
        /// <returns>Fábrica de gEstornoCredFacadeFactory.</returns>
        public gEstornoCredFacadeFactory SetarValorCbsASerEstornado(decimal valorCbsASerEstornado)
        {
            // This replaces any earlier CBS amount. If it is unset, 0 is used.
            _valorCbsASerEstornado = valorCbsASerEstornado;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gEstornoCredFacade.
        /// </summary>
        /// <returns>A instância do gEstornoCredFacade.</returns>
        public IgEstornoCredFacade Criar()
        {
            // A new facade is created on every call with both amounts as they stand.
            return new gEstornoCredFacade(_valorIbsASerEstornado, _valorCbsASerEstornado);
        }
    }
}
