using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gDifFacade.
    /// </summary>
    public class gDifFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o _percentualDiferimento.
        /// </summary>
        private decimal _percentualDiferimento;

        /// <summary>
        /// Campo utilizado para armazenar o _valorDiferimento.
        /// </summary>
        private decimal _valorDiferimento;

        /// <summary>
        /// Atribui o valor do PercentualDiferimento.
        /// </summary>
        /// <param name="percentualDiferimento">Valor do PercentualDiferimento.</param>
        /// <returns>Fábrica de gDifFacadeFactory.</returns>
        public gDifFacadeFactory SetarPercentualDiferimento(decimal percentualDiferimento)
        {
            // The percentage is stored as given. Its scale must match what gDif expects.
            _percentualDiferimento = percentualDiferimento;
            return this;
        }

        /// <summary>
        /// Atribui o valor do ValorDiferimento.
        /// </summary>
        /// <param name="valorDiferimento">Valor do ValorDiferimento.</param>
        /// <returns>Fábrica de gDifFacadeFactory.</returns>
        public gDifFacadeFactory SetarValorDiferimento(decimal valorDiferimento)
        {
            // This is not computed from the percentage. If it is unset it stays 0.
            _valorDiferimento = valorDiferimento;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gDifFacade.
        /// </summary>
        /// <returns>A instância do gDifFacade.</returns>
        public IgDifFacade Criar()
        {
            // A new facade is built from the current pair of values on each call.
            return new gDifFacade(_percentualDiferimento, _valorDiferimento);
        }
    }
}
