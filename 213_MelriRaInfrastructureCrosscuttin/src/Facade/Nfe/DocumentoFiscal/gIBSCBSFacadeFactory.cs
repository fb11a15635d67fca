using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gIBSCBSFacade.
    /// </summary>
    public class gIBSCBSFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o ValorBaseCalculo.
        /// </summary>
        private decimal _valorBaseCalculo;

        /// <summary>
        /// Campo utilizado para armazenar o igIBSUFFacade.
        /// </summary>
        private IgIBSUFFacade _igIBSUFFacade;

        /// <summary>
        /// Campo utilizado para armazenar o igIBSMunFacade.
        /// </summary>
        private IgIBSMunFacade _igIBSMunFacade;

        /// <summary>
        /// Campo utilizado para armazenar o igCBSFacade.
        /// </summary>
        private IgCBSFacade _igCBSFacade;

        /// <summary>
        /// Campo utilizado para armazenar o igTribRegularFacade.
        /// </summary>
        private IgTribRegularFacade _igTribRegularFacade;

        /// <summary>
        /// Campo utilizado para armazenar o igTribCompraGovFacade.
        /// </summary>
        private IgTribCompraGovFacade _igTribCompraGovFacade;

        /// <summary>
        /// Campo utilizado para armazenar o ValorTotalIbs.
        /// </summary>
        private decimal _valorTotalIbs;

        /// <summary>
        /// Atribui o valor do ValorBaseCalculo.
        /// </summary>
        /// <param name="valorBaseCalculo">Valor do ValorBaseCalculo.</param>
        /// <returns>Fábrica de gIBSCBSFacadeFactory.</returns>
        public gIBSCBSFacadeFactory SetarValorBaseCalculo(decimal valorBaseCalculo)
        {
            // The base is stored as given. It is not passed down to any nested group.
            _valorBaseCalculo = valorBaseCalculo;
            return this;
        }

        /// <summary>
        /// Atribui o valor do igIBSUFFacade.
        /// </summary>
        /// <param name="igIBSUFFacade">Valor do igIBSUFFacade.</param>
        /// <returns>Fábrica de gIBSCBSFacadeFactory.</returns>
        public gIBSCBSFacadeFactory SetarIgIBSUFFacade(IgIBSUFFacade igIBSUFFacade)
        {
            // Null, or no call at all, leaves gIBSUF absent from the group.
            _igIBSUFFacade = igIBSUFFacade;
            return this;
        }

        /// <summary>
        /// Atribui o valor do igIBSMunFacade.
        /// </summary>
        /// <param name="igIBSMunFacade">Valor do igIBSMunFacade.</param>
        /// <returns>Fábrica de gIBSCBSFacadeFactory.</returns>
        public gIBSCBSFacadeFactory SetarIgIBSMunFacade(IgIBSMunFacade igIBSMunFacade)
        {
            // Null, or no call at all, leaves gIBSMun absent from the group.
            _igIBSMunFacade = igIBSMunFacade;
            return this;
        }

        /// <summary>
        /// Atribui o valor do ValorTotalIbs.
        /// </summary>
        /// <param name="valorTotalIbs">Valor do ValorTotalIbs.</param>
        /// <returns>Fábrica de gIBSCBSFacadeFactory.</returns>
        public gIBSCBSFacadeFactory SetarValorTotalIbs(decimal valorTotalIbs)
        {
            // This total is not checked against the state and municipal groups. For example, 10
            // and 5 in the subgroups do not make vIBS 15 unless 15 is set here.
            _valorTotalIbs = valorTotalIbs;
            return this;
        }

        /// <summary>
        /// Atribui o valor do igCBSFacade.
        /// </summary>
        /// <param name="igCBSFacade">Valor do igCBSFacade.</param>
        /// <returns>Fábrica de gIBSCBSFacadeFactory.</returns>
        public gIBSCBSFacadeFactory SetarIgCBSFacade(IgCBSFacade igCBSFacade)
        {
            // Null, or no call at all, leaves gCBS absent from the group.
            _igCBSFacade = igCBSFacade;
            return this;
        }

        /// <summary>
        /// Atribui o valor do igTribRegularFacade.
        /// </summary>
        /// <param name="igTribRegularFacade">Valor do igTribRegularFacade.</param>
        /// <returns>Fábrica de gIBSCBSFacadeFactory.</returns>
        public gIBSCBSFacadeFactory SetarIgTribRegularFacade(IgTribRegularFacade igTribRegularFacade)
        {
            // Null, or no call at all, leaves gTribRegular absent from the group.
            _igTribRegularFacade = igTribRegularFacade;
            return this;
        }

        /// <summary>
        /// Atribui o valor do igTribCompraGovFacade.
        /// </summary>
        /// <param name="igTribCompraGovFacade">Valor do igTribCompraGovFacade.</param>
        /// <returns>Fábrica de gIBSCBSFacadeFactory.</returns>
        public gIBSCBSFacadeFactory SetarIgTribCompraGovFacade(IgTribCompraGovFacade igTribCompraGovFacade)
        {
            // Null, or no call at all, leaves gTribCompraGov absent from the group.
            _igTribCompraGovFacade = igTribCompraGovFacade;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gIBSCBSFacade.
        /// </summary>
        /// <returns>A instância do gIBSCBSFacade.</returns>
        public IgIBSCBSFacade Criar()
        {
            // The constructor takes these in a different order from the fields: base, IBS by
            // state, IBS by municipality, IBS total, CBS, regular, then government purchase. Two
            // decimals sit next to facades, so a swap compiles only when types line up. Keep the
            // order if you edit this call.
            return new gIBSCBSFacade(_valorBaseCalculo, _igIBSUFFacade, _igIBSMunFacade, _valorTotalIbs, _igCBSFacade, _igTribRegularFacade, _igTribCompraGovFacade);
        }
    }
}
