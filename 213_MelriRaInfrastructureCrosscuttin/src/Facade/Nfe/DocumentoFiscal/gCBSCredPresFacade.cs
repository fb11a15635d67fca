using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCBSCredPresFacade.
    /// </summary>
    public class gCBSCredPresFacade : IgCBSCredPresFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gCBSCredPres.
        /// </summary>
        private readonly gCBSCredPres _gCBSCredPres;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="percentualCreditoPresumido">Percentual do crédito presumido.</param>
        /// <param name="valorCreditoPresumido">Valor do crédito presumido.</param>
        /// <param name="valorCreditoPresumidoCondicaoSuspensiva">Valor do crédito presumido na condição suspensiva.</param>
        public gCBSCredPresFacade
            (
                decimal percentualCreditoPresumido,
                decimal valorCreditoPresumido,
                decimal valorCreditoPresumidoCondicaoSuspensiva
            )
        {
            // The three values are copied into the group exactly as given. The percentage and the
            // amounts are not checked against each other, so pCredPres × base may differ from
            // vCredPres.
            _gCBSCredPres =
                new gCBSCredPres
                {
                    pCredPres = percentualCreditoPresumido,
                    vCredPres = valorCreditoPresumido,
                    vCredPresCondSus = valorCreditoPresumidoCondicaoSuspensiva
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gCBSCredPres.
        /// </summary>
        /// <returns>A instância do gCBSCredPres.</returns>
        /// <typeparam name="TgCBSCredPres">Nesse caso o tipo de objeto é gCBSCredPres</typeparam>
        public TgCBSCredPres Obter<TgCBSCredPres>() where TgCBSCredPres : class
        {
            // The "as" cast returns null, without throwing, when TgCBSCredPres is not gCBSCredPres
            // or one of its base types. Callers that nest this group must ask for gCBSCredPres.
            return _gCBSCredPres as TgCBSCredPres;
        }
    }
}
