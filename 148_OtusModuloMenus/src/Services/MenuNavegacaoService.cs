/*
 * Opens and closes the shell's fixed views (side menu, task bar, title bar and the menu region)
 * for each stage of a session by calling a region manager service with region names and view
 * names. Pre-authentication, company switch, lock and password change first clear the side menu,
 * task bar and menu regions; pre-authentication and company switch then reopen the title bar.
 * Unlock and normal navigation open the side menu and task bar, and navigation also opens the
 * title bar.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Menus.Services
{
    public class MenuNavegacaoService : INavegacaoPreAutenticacaoService, INavegacaoInicialService, INavegacaoBloqueioService, INavegacaoConfiguracaoService, INavegacaoAlterarSenhaService
    {
        private readonly IRegionManagerService _regionManagerService;

        public MenuNavegacaoService(IRegionManagerService regionManagerService)
        {
            _regionManagerService = regionManagerService;
        }

        public void PreAutenticar()
        {
            RemoverEDesativarVisoes();
            _regionManagerService.AbrirVisao(Regioes.BarraTituloRegion, "BarraTituloView");
        }

        public void TrocarEmpresa()
        {
            RemoverEDesativarVisoes();
            _regionManagerService.AbrirVisao(Regioes.BarraTituloRegion, "BarraTituloView");
        }

        public void Bloquear()
        {
            RemoverEDesativarVisoes();
        }

        /// <summary>
        /// Only the three regions below are cleared; the title bar region is left as it is.
        /// </summary>
        private void RemoverEDesativarVisoes()
        {
            _regionManagerService.DesativarVisao(Regioes.MenuLateralRegion);
            _regionManagerService.DesativarVisao(Regioes.BarraTarefaRegion);
            _regionManagerService.DesativarVisao(Regioes.MenuRegion);
        }

        public void Desbloquear()
        {
            _regionManagerService.AbrirVisao(Regioes.MenuLateralRegion, "MenuLateralView");
            _regionManagerService.AbrirVisao(Regioes.BarraTarefaRegion, "BarraTarefaView");
        }

        public void AlterarSenha()
        {
            RemoverEDesativarVisoes();
        }

        public void Navegar()
        {
            _regionManagerService.AbrirVisao(Regioes.MenuLateralRegion, "MenuLateralView");
            _regionManagerService.AbrirVisao(Regioes.BarraTarefaRegion, "BarraTarefaView");
            _regionManagerService.AbrirVisao(Regioes.BarraTituloRegion, "BarraTituloView");
        }

        public void Configurar()
        {
            // Opens a different title bar view in the same region, in place of the usual
            // BarraTituloView.
            _regionManagerService.AbrirVisao(Regioes.BarraTituloRegion, "BarraTituloMinimizarFecharView");
        }
    }
}
