using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCredPresOperFacade.
    /// </summary>
    public class gCredPresOperFacade : IgCredPresOperFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gCredPresOper.
        /// </summary>
        private readonly gCredPresOper _gCredPresOper;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="valorBaseCalculoCreditoPresumido">O valor da base do cálculo do crédito pesumido.</param>
        /// <param name="codigoClassificacaoCreditoPresumido">O código da classificação do crédito presumido.</param>
        /// <param name="igIBSCredPresFacade">O grupo do IBSCredPresFacade.</param>
        /// <param name="igCBSCredPresFacade">O grupo do CBSCredPresFacade.</param>
        public gCredPresOperFacade
            (
                decimal valorBaseCalculoCreditoPresumido,
                int codigoClassificacaoCreditoPresumido,
                IgIBSCredPresFacade igIBSCredPresFacade,
                IgCBSCredPresFacade igCBSCredPresFacade
            )
        {
            // The IBS and CBS subgroups are both optional. A null facade leaves its subgroup null,
            // so an operation can carry only IBS, only CBS, both or neither.
            _gCredPresOper =
                new gCredPresOper
                {
                    vBCCredPres = valorBaseCalculoCreditoPresumido,
                    cCredPres = codigoClassificacaoCreditoPresumido,
                    gIBSCredPres = igIBSCredPresFacade?.Obter<gIBSCredPres>(),
                    gCBSCredPres = igCBSCredPresFacade?.Obter<gCBSCredPres>(),
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gCredPresOper.
        /// </summary>
        /// <returns>A instância do gCredPresOper.</returns>
        /// <typeparam name="TgCredPresOper">Nesse caso o tipo de objeto é gCredPresOper</typeparam>
        public TgCredPresOper Obter<TgCredPresOper>() where TgCredPresOper : class
        {
            // The "as" cast gives null when TgCredPresOper is not gCredPresOper or one of its base
            // types.
            return _gCredPresOper as TgCredPresOper;
        }
    }
}
