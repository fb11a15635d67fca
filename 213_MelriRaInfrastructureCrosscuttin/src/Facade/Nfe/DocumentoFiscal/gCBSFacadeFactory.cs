using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    /// <summary>
    /// Classe responsável por criar a instância da gCBSFacade.
    /// </summary>
    public class gCBSFacadeFactory
    {
        /// <summary>
        /// Campo utilizado para armazenar o PercentualCbs.
        /// </summary>
        private decimal _percentualCbs;

        /// <summary>
        /// Campo utilizado para armazenar o gDifFacade.
        /// </summary>
        private IgDifFacade _gDifFacade;

        /// <summary>
        /// Campo utilizado para armazenar o gDevTribFacade.
        /// </summary>
        private IgDevTribFacade _gDevTribFacade;

        /// <summary>
        /// Campo utilizado para armazenar o gRedFacade.
        /// </summary>
        private IgRedFacade _gRedFacade;

        /// <summary>
        /// Campo utilizado para armazenar o ValorCbs.
        /// </summary>
        private decimal _valorCbs;

        /// <summary>
        /// Campo utilizado para armazenar o gALCZFMCBSFacade.
        /// </summary>
        private IgALCZFMCBSFacade _gALCZFMCBSFacade;

        /// <summary>
        /// Atribui o valor do PercentualCbs.
        /// </summary>
        /// <param name="percentualCbs">Valor do PercentualCbs.</param>
        /// <returns>Fábrica de gCBSFacadeFactory.</returns>
        public gCBSFacadeFactory SetarPercentualCbs(decimal percentualCbs)
        {
            // The percentage is stored as given. Nothing here derives vCBS from it, so vCBS must
            // be set on its own.
            _percentualCbs = percentualCbs;
            return this;
        }

        /// <summary>
        /// Atribui o valor do gDifFacade.
        /// </summary>
        /// <param name="gDifFacade">Valor do gDifFacade.</param>
        /// <returns>Fábrica de gCBSFacadeFactory.</returns>
        public gCBSFacadeFactory SetargDifFacade(IgDifFacade gDifFacade)
        {
            // Passing null, or never calling this, leaves gDif out of the gCBS group.
            _gDifFacade = gDifFacade;
            return this;
        }

        /// <summary>
        /// Atribui o valor do gDevTribFacade.
        /// </summary>
        /// <param name="gDevTribFacade">Valor do gDevTribFacade.</param>
        /// <returns>Fábrica de gCBSFacadeFactory.</returns>
        public gCBSFacadeFactory SetargDevTribFacade(IgDevTribFacade gDevTribFacade)
        {
            // Null, or no call at all, leaves gDevTrib null in the group.
            _gDevTribFacade = gDevTribFacade;
            return this;
        }

        /// <summary>
        /// Atribui o valor do gRedFacade.
        /// </summary>
        /// <param name="gRedFacade">Valor do gRedFacade.</param>
        /// <returns>Fábrica de gCBSFacadeFactory.</returns>
        public gCBSFacadeFactory SetargRedFacade(IgRedFacade gRedFacade)
        {
            // Null, or no call at all, leaves gRed null in the group.
            _gRedFacade = gRedFacade;
            return this;
        }

        /// <summary>
        /// Atribui o valor do ValorCbs.
        /// </summary>
        /// <param name="valorCbs">Valor do ValorCbs.</param>
        /// <returns>Fábrica de gCBSFacadeFactory.</returns>
        public gCBSFacadeFactory SetarValorCbs(decimal valorCbs)
        {
            // This stays 0 unless it is set. It is not computed from the percentage or from the
            // base.
            _valorCbs = valorCbs;
            return this;
        }

        /// <summary>
        /// Atribui o valor do gALCZFMCBSFacade.
        /// </summary>
        /// <param name="gALCZFMCBSFacade">Valor do gALCZFMCBSFacade.</param>
        /// <returns>Fábrica de gCBSFacadeFactory.</returns>
        public gCBSFacadeFactory SetargALCZFMCBSFacade(IgALCZFMCBSFacade gALCZFMCBSFacade)
        {
            // Null, or no call at all, leaves gALCZFMCBS null in the group.
            _gALCZFMCBSFacade = gALCZFMCBSFacade;
            return this;
        }

        /// <summary>
        /// Método responsável por criar a instância do gCBSFacade.
        /// </summary>
        /// <returns>A instância do gCBSFacade.</returns>
        public IgCBSFacade Criar()
        {
            // The nested facades are passed as references, and Obter is only called inside the
            // gCBSFacade constructor. The child groups are therefore taken at this moment.
            return new gCBSFacade(_percentualCbs, _gDifFacade, _gDevTribFacade, _gRedFacade, _valorCbs, _gALCZFMCBSFacade);
        }
    }
}
