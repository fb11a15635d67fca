/*
 * Reacts to authentication events by changing the state of the work region through
 * IRegionManagerService. Changing company and pre-authentication tear the region down, disposing
 * view models. Blocking and changing the password only deactivate it, so unblocking can bring back
 * the previous view.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Services
{
    public class TrabalhoNavegacaoService : INavegacaoPreAutenticacaoService,
                                            INavegacaoBloqueioService,
                                            INavegacaoAlterarSenhaService
    {
        private readonly IRegionManagerService _regionManagerService;

        public TrabalhoNavegacaoService(IRegionManagerService regionManagerService)
        {
            _regionManagerService = regionManagerService;
        }

        /// <summary>
        /// Removes the work region's views after disposing their NavigationBase view models, so
        /// nothing opened before authentication survives.
        /// </summary>
        public void PreAutenticar()
        {
            _regionManagerService.RemoverVisao(Regioes.TrabalhoRegion);
        }

        public void TrocarEmpresa()
        {
            _regionManagerService.RemoverVisao(Regioes.TrabalhoRegion);
        }

        /// <summary>
        /// Only deactivates, so the views and their state stay in the region for Desbloquear to
        /// restore.
        /// </summary>
        public void Bloquear()
        {
            _regionManagerService.DesativarVisao(Regioes.TrabalhoRegion);
        }

        public void Desbloquear()
        {
            // Deactivating first leaves exactly one view active after the next call, which goes
            // back in the journal or activates the last registered view.
            _regionManagerService.DesativarVisao(Regioes.TrabalhoRegion);
            _regionManagerService.AbrirUltimaVisaoAtiva(Regioes.TrabalhoRegion);
        }

        public void AlterarSenha()
        {
            _regionManagerService.DesativarVisao(Regioes.TrabalhoRegion);
        }
    }
}
