using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCredPresOperFacade.
    /// </summary>
    public class gCredPresOperFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o _valorBaseCalculoCreditoPresumido.
        /// </summary>
        private decimal _valorBaseCalculoCreditoPresumido;

        /// <summary>
        /// Campo utilizado para armazenar o _codigoClassificacaoCreditoPresumido.
        /// </summary>
        private int _codigoClassificacaoCreditoPresumido;

        /// <summary>
        /// Campo utilizado para armazenar o _gIBSCredPresFacade.
        /// </summary>
        private IgIBSCredPresFacade _gIBSCredPresFacade;

        /// <summary>
        /// Campo utilizado para armazenar o _gCBSCredPresFacade.
        /// </summary>
        private IgCBSCredPresFacade _gCBSCredPresFacade;

        /// <summary>
        /// Atribui o valor da ValorBaseCalculoCreditoPresumido.
        /// </summary>
        /// <param name="valorBaseCalculoCreditoPresumido">Valor da ValorBaseCalculoCreditoPresumido.</param>
        /// <returns>Fábrica de gCredPresOperFacadeFactory.</returns>
        public gCredPresOperFacadeFactory SetarValorBaseCalculoCreditoPresumido(decimal valorBaseCalculoCreditoPresumido)
        {
            // The base is stored as given. The subgroup amounts are not derived from it here.
            _valorBaseCalculoCreditoPresumido = valorBaseCalculoCreditoPresumido;
            return this;
        }

        /// <summary>
        /// Atribui o valor da CodigoClassificacaoCreditoPresumido.
        /// </summary>
        /// <param name="codigoClassificacaoCreditoPresumido">Valor da CodigoClassificacaoCreditoPresumido.</param>
        /// <returns>Fábrica de gCredPresOperFacadeFactory.</returns>
        public gCredPresOperFacadeFactory SetarCodigoClassificacaoCreditoPresumido(int codigoClassificacaoCreditoPresumido)
        {
            // This is an int code with no check. If it is unset it stays 0, and 0 is still written
            // to cCredPres.
            _codigoClassificacaoCreditoPresumido = codigoClassificacaoCreditoPresumido;
            return this;
        }

        /// <summary>
        /// Atribui o valor do gIBSCredPresFacade.
        /// </summary>
        /// <param name="gIBSCredPresFacade">Valor do gIBSCredPresFacade.</param>
        /// <returns>Fábrica de gCredPresOperFacadeFactory.</returns>
        public gCredPresOperFacadeFactory SetargIBSCredPresFacade(IgIBSCredPresFacade gIBSCredPresFacade)
        {
            // Passing null, or never calling this, leaves gIBSCredPres absent from the group.
            _gIBSCredPresFacade = gIBSCredPresFacade;
            return this;
        }

        /// <summary>
        /// Atribui o valor do gCBSCredPresFacade.
        /// </summary>
        /// <param name="gCBSCredPresFacade">Valor do gCBSCredPresFacade.</param>
        /// <returns>Fábrica de gCredPresOperFacadeFactory.</returns>
        public gCredPresOperFacadeFactory SetargCBSCredPresFacade(IgCBSCredPresFacade gCBSCredPresFacade)
        {
            // Passing null, or never calling this, leaves gCBSCredPres absent from the group.
            _gCBSCredPresFacade = gCBSCredPresFacade;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gCredPresOperFacade.
        /// </summary>
        /// <returns>A instância do gCredPresOperFacade.</returns>
        public IgCredPresOperFacade Criar()
        {
            // The subgroup facades are only read inside the new facade's constructor. Changing
            // this builder later does not touch a facade already created.
            return new gCredPresOperFacade(_valorBaseCalculoCreditoPresumido, _codigoClassificacaoCreditoPresumido, _gIBSCredPresFacade, _gCBSCredPresFacade);
        }
    }
}
