using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gIBSCBSFacade.
    /// </summary>
    public class gIBSCBSFacade : IgIBSCBSFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gIBSCBS.
        /// </summary>
        private readonly gIBSCBS _gIBSCBS;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="valorBaseCalculo">O valor da base do cálculo.</param>
        /// <param name="igIBSUFFacade">O grupo do igIBSUFFacade.</param>
        /// <param name="igIBSMunFacade">O grupo do igIBSMunFacade.</param>
        /// <param name="valorTotalIbs">O valor total do IBS.</param>
        /// <param name="igCBSFacade">O grupo do igCBSFacade.</param>
        /// <param name="igTribRegularFacade">O grupo do igTribRegularFacade.</param>
        /// <param name="igTribCompraGovFacade">O grupo do igTribCompraGovFacade.</param>
        public gIBSCBSFacade
            (
                decimal valorBaseCalculo,
                IgIBSUFFacade igIBSUFFacade,
                IgIBSMunFacade igIBSMunFacade,
                decimal valorTotalIbs,
                IgCBSFacade igCBSFacade,
                IgTribRegularFacade igTribRegularFacade,
                IgTribCompraGovFacade igTribCompraGovFacade
            )
        {
            // Every nested facade may be null, and each null leaves its child group null. vBC and
            // vIBS are always set, and vIBS is taken as given rather than summed from gIBSUF and
            // gIBSMun.
            _gIBSCBS =
                new gIBSCBS
                {
                    vBC = valorBaseCalculo,
                    gIBSUF = igIBSUFFacade?.Obter<gIBSUF>(),
                    gIBSMun = igIBSMunFacade?.Obter<gIBSMun>(),
                    vIBS = valorTotalIbs,
                    gCBS = igCBSFacade?.Obter<gCBS>(),
                    gTribRegular = igTribRegularFacade?.Obter<gTribRegular>(),
                    gTribCompraGov = igTribCompraGovFacade?.Obter<gTribCompraGov>()
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gIBSCBS.
        /// </summary>
        /// <returns>A instância do gIBSCBS.</returns>
        /// <typeparam name="TgIBSCBS">Nesse caso o tipo de objeto é gIBSCBS</typeparam>
        public TgIBSCBS Obter<TgIBSCBS>() where TgIBSCBS : class
        {
            // This returns null when TgIBSCBS does not match gIBSCBS.
            return _gIBSCBS as TgIBSCBS;
        }
    }
}
