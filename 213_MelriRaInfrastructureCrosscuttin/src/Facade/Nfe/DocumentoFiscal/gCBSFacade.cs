using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCBSFacade.
    /// </summary>
    public class gCBSFacade : IgCBSFacade
    {
        /// <summary>
        /// Campo utilizado para armazenar o gCBS.
        /// </summary>
        private readonly gCBS _gCBS;

        /// <summary>
        /// Construtor com os parâmetros preenchidos.
        /// </summary>
        /// <param name="percentualCbs">O valor do percentual da CBS.</param>
        /// <param name="igDifFacade">O grupo do igDifFacade.</param>
        /// <param name="gDevTribFacade">O grupo do gDevTribFacade.</param>
        /// <param name="gRedFacade">O grupo do gRedFacade.</param>
        /// <param name="valorCbs">O valor da CBS.</param>
        /// <param name="gALCZFMCBSFacade">O grupo do gALCZFMCBSFacade.</param>
        public gCBSFacade
            (
                decimal percentualCbs,
                IgDifFacade igDifFacade,
                IgDevTribFacade gDevTribFacade,
                IgRedFacade gRedFacade,
                decimal valorCbs,
                IgALCZFMCBSFacade gALCZFMCBSFacade
            )
        {
            // Every nested facade is optional. A null facade leaves its child group null instead
            // of throwing, and the same happens when its Obter returns null for the requested
            // type. The decimal fields are always filled, even with 0.
            _gCBS =
                new gCBS
                {
                    pCBS = percentualCbs,
                    gDif = igDifFacade?.Obter<gDif>(),
                    gDevTrib = gDevTribFacade?.Obter<gDevTrib>(),
                    gRed = gRedFacade?.Obter<gRed>(),
                    vCBS = valorCbs,
                    gALCZFMCBS = gALCZFMCBSFacade?.Obter<gALCZFMCBS>()
                };
        }

        /// <summary>
        /// Método responsável por obter a instância do gCBS.
        /// </summary>
        /// <returns>A instância do gCBS.</returns>
        /// <typeparam name="TgCBS">Nesse caso o tipo de objeto é gCBS</typeparam>
        public TgCBS Obter<TgCBS>() where TgCBS : class
        {
            // This returns null when TgCBS is not compatible with gCBS, for example when a caller
            // asks for gIBSCBS by mistake.
            return _gCBS as TgCBS;
        }
    }
}
