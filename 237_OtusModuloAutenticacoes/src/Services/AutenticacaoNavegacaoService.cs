/*
 * Opens the AutenticacoesView shell in the work region and tells it which inner view to show
 * through the "ViewLista" parameter. Each call also sends a new ID, a fixed colour and an icon.
 * The public methods differ only in that inner view, the icon, whether a "Descricao" caption is
 * sent, and the boolean passed to AbrirVisao. All navigation goes through the injected region
 * manager service, and the class keeps no other state.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Model;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Autenticacoes.Views;
using Prism.Regions;

namespace Otus.Modulo.Autenticacoes.Services
{
    public class AutenticacaoNavegacaoService : INavegacaoPreAutenticacaoService, INavegacaoBloqueioService, INavegacaoAlterarSenhaService
    {
        private readonly IRegionManagerService _regionManagerService;

        public AutenticacaoNavegacaoService(IRegionManagerService regionManagerService)
        {
            _regionManagerService = regionManagerService;
        }

        public void PreAutenticar()
        {
            // Guid.NewGuid gives every opening a distinct ID. PreAutenticar and TrocarEmpresa pass
            // true to AbrirVisao, while Bloquear and AlterarSenha pass false.
            _regionManagerService.AbrirVisao(Regioes.TrabalhoRegion, typeof(AutenticacoesView).Name, true, new NavigationParameters
            {
                {"ID",Guid.NewGuid().ToString()},
                {"Cor", new Cor("#1F4C60")},
                {"Icone", new Usuario()},
                {"Descricao","Bem-vindo"},
                {"ViewLista", typeof(PreAutenticacaoView).Name }
            });
        }
        /// <summary>
        /// Sends the same parameters as PreAutenticar, except that the inner view is
        /// PrimeiroAcessoView.
        /// </summary>
        public void TrocarEmpresa()
        {
            _regionManagerService.AbrirVisao(Regioes.TrabalhoRegion, typeof(AutenticacoesView).Name, true, new NavigationParameters
            {
                {"ID",Guid.NewGuid().ToString()},
                {"Cor", new Cor("#1F4C60")},
                {"Icone", new Usuario()},
                {"Descricao","Bem-vindo"},
                {"ViewLista", typeof(PrimeiroAcessoView).Name }
            });
        }

        /// <summary>
        /// The lock screen uses the padlock icon and, like AlterarSenha, sends no Descricao entry.
        /// </summary>
        public void Bloquear()
        {
            _regionManagerService.AbrirVisao(Regioes.TrabalhoRegion, typeof(AutenticacoesView).Name, false, new NavigationParameters
            {
                {"ID",Guid.NewGuid().ToString()},
                {"Cor", new Cor("#1F4C60")},
                {"Icone", new Cadeado()},
                {"ViewLista", typeof(BloqueioView).Name }
            });
        }

        public void AlterarSenha()
        {
            _regionManagerService.AbrirVisao(Regioes.TrabalhoRegion, typeof(AutenticacoesView).Name, false, new NavigationParameters
            {
                {"ID",Guid.NewGuid().ToString()},
                {"Cor", new Cor("#1F4C60")},
                {"Icone", new Cadeado()},
                {"ViewLista", typeof(AlterarSenhaView).Name }
            });
        }

        public void Desbloquear()
        {
        }
    }
}
