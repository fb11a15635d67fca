using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gEstornoCredFacade.
    /// </summary>
    public class gEstornoCredFacade : IgEstornoCredFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gEstornoCred.
        /// </summary>
        private readonly gEstornoCred _gEstornoCred;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="valorIbsASerEstornado">O valor do IBS a ser estornado.</param>
        /// <param name="valorCbsASerEstornado">O valor do CBS a ser estornado.</param>
        public gEstornoCredFacade
            (
                decimal valorIbsASerEstornado,
                decimal valorCbsASerEstornado
            )
        {
            // The IBS and CBS amounts are kept apart. An amount that was not set is written as 0,
            // not left out.
            _gEstornoCred =
                new gEstornoCred
                {
                    vIBSEstCred = valorIbsASerEstornado,
                    vCBSEstCred = valorCbsASerEstornado
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gEstornoCred.
        /// </summary>
        /// <returns>A instância do gEstornoCred.</returns>
        /// <typeparam name="TgEstornoCred">Nesse caso o tipo de objeto é gEstornoCred</typeparam>
        public TgEstornoCred Obter<TgEstornoCred>() where TgEstornoCred : class
        {
            // This returns null when TgEstornoCred is not gEstornoCred or one of its base types.
            return _gEstornoCred as TgEstornoCred;
        }
    }
}
