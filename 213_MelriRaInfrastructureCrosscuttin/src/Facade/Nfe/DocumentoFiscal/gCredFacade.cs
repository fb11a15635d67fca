using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCredFacade.
    /// </summary>
    public class gCredFacade : IgCredFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gCred.
        /// </summary>
        private readonly gCred _gCred;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="cCredPresumido">O valor do código do crédito presumido.</param>
        /// <param name="pCredPresumido">O valor do percentual do crédito presumido.</param>
        /// <param name="vCredPresumido">O valor do crédito presumido.</param>
        public gCredFacade
            (
                string cCredPresumido,
                decimal pCredPresumido,
                decimal vCredPresumido
            )
        {
            // The code is upper-cased with the current culture before it is stored. A null
            // cCredPresumido throws NullReferenceException here, so callers must pass a string,
            // which may be empty.
            _gCred =
                new gCred
                {
                    cCredPresumido = cCredPresumido.ToUpper(),
                    pCredPresumido = pCredPresumido,
                    vCredPresumido = vCredPresumido
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gCred.
        /// </summary>
        /// <returns>A instância do gCred.</returns>
        /// <typeparam name="TGCred">Nesse caso o tipo de objeto é gCred</typeparam>
        public TGCred Obter<TGCred>() where TGCred : class
        {
            // This returns null when TGCred is not gCred or one of its base types.
            return _gCred as TGCred;
        }
    }
}
