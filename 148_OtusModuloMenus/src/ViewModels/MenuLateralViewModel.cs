/*
 * View model for the side menu. When navigation parameters arrive, it subscribes to navigation in
 * the work region and to session updates, then rebuilds the list of side-menu categories on the UI
 * context. Each category is given the session, the tile service, DalroTorRapidoService and a
 * colour from ConfiguracaoCores. Choosing a category navigates the menu region to
 * MenuPrincipalView with that item as a parameter. MostrarMenu follows whether the work region is
 * showing an IniciaisView. Dispose detaches the handlers and disposes the items.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Modulo.Menus.Models.Menus.Lateral;
using Otus.Modulo.Menus.Services;
using Otus.Modulo.Menus.Views;
using Prism.Commands;
using Prism.Regions;

namespace Otus.Modulo.Menus.ViewModels
{
    public class MenuLateralViewModel : NavigationBase
    {
        #region Propriedades

        public ObservableCollection<ItemMenuLateral> Itens { get; set; } = new ObservableCollection<ItemMenuLateral>();

        private ISessao _sessao;
        private readonly IRegionManager _regionManager;
        private readonly IEventPublisher _eventPublisher;
        private readonly ITilesService _tilesService;
        private readonly DalroTorRapidoService _acessoRapidoService;
        private IDisposable _sessaoAtualizadaEvent;

        #endregion Propriedades

        #region Construtor

        public MenuLateralViewModel(ISessao sessao,
            IRegionManager regionManager,
            IEventPublisher eventPublisher,
            ITilesService tilesService,
            DalroTorRapidoService acessoRapidoService) : base(string.Empty)
        {
            _sessao = sessao;
            _regionManager = regionManager;
            _eventPublisher = eventPublisher;
            _tilesService = tilesService;
            _acessoRapidoService = acessoRapidoService;

            AbrirViewCommand = new DelegateCommand<object>(AbrirView);
            // Nothing is built at construction; the work starts when ParametroInformado fires.
            ParametroInformado += OnParametroInformado;
        }

        #endregion Construtor

        #region Métodos

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The session subscription is made only while its handle is null. The Navigated
            // handler is attached with += on every call.
            AssinarEventos();
            Itens.Clear();

            // Itens is cleared synchronously here. Adding is queued on the current synchronization
            // context rather than run inline, so the ObservableCollection bound to the view is
            // changed on that context's thread.
            Task.Factory.StartNew(AdicionarItens,
                CancellationToken.None,
                TaskCreationOptions.None,
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void AssinarEventos()
        {
            _regionManager.Regions[Regioes.TrabalhoRegion].NavigationService.Navigated += NavigationServiceOnNavigated;

            if (HelperObject.IsNull(_sessaoAtualizadaEvent))
            {
                // Only replaces the field, so only items created after this point receive the new
                // session.
                _sessaoAtualizadaEvent = _eventPublisher.GetEvent<SessaoAtualizadaEvent>().Subscribe(@event => { _sessao = @event.Sessao; });
            }
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // A URI containing IniciaisView shows the menu, and navigation to any other view hides
            // it.
            MostrarMenu = regionNavigationEventArgs.Uri.ToString().Contains("IniciaisView");
        }

        #endregion Métodos

        #region Métodos Collection

        private void AdicionarItens()
        {
            // The colours are reloaded on every rebuild.
            var cores = ConfiguracaoCores.Carregar();

            Itens.Add(new CadastroItemMenuLateral(_sessao, _tilesService, _acessoRapidoService, cores.CodigoCorCadastros));
            Itens.Add(new EntradaItemMenuLateral(_sessao, _tilesService, _acessoRapidoService, cores.CodigoCorEntradas));
            Itens.Add(new SaidaItemMenuLateral(_sessao, _tilesService, _acessoRapidoService, cores.CodigoCorSaidas));
            Itens.Add(new FinanceiroItemMenuLateral(_sessao, _tilesService, _acessoRapidoService, cores.CodigoCorFinanceiros));

            // The industry category is added only under AdministradorIndustria, giving seven
            // categories instead of six.
            if (DadosSistema.PodeExecutarFuncao(typeof(AdministradorIndustria)))
            {
                Itens.Add(new IndustriaItemMenuLateral(_sessao, _tilesService, _acessoRapidoService, cores.CodigoCorIndustrias));
            }

            // This colour goes through HelperObject.IsNullUse with a fixed fallback value. This
            // category is the only one also given the event publisher.
            Itens.Add(new ArquivosFiscaisEletronicosItemMenuLateral(_sessao, _tilesService, _acessoRapidoService, _eventPublisher, HelperObject.IsNullUse(cores.CodigoCorArquivosFiscaisEletronicos, "#8c1186")));
            Itens.Add(new AuxiliarItemMenuLateral(_sessao, _tilesService, _acessoRapidoService, cores.CodigoCorAuxiliares));

            // Published after every category has been added, so listeners see the full list.
            _eventPublisher.Publish(new CriouMenuLateralViewEvent());
        }

        #endregion Métodos Collection

        #region Métodos View

        private void AbrirView(object obj)
        {
            MostrarMenu = false;
            // The menu flag is cleared even when the argument is not an ItemMenuLateral.
            if (!(obj is ItemMenuLateral item)) { return; }
            // Clears the menu region's back history before showing the new category.
            _regionManager.Regions[Regioes.MenuRegion].NavigationService.Journal.Clear();

            // The key is the type name "ItemMenuLateral", which
            // MenuPrincipalViewModel.OnNavigatedTo reads back.
            _regionManager.Regions[Regioes.MenuRegion].RequestNavigate(nameof(MenuPrincipalView),
                new NavigationParameters { { typeof(ItemMenuLateral).Name, item } });
        }

        #endregion Métodos View

        #region Propriedades View

        public DelegateCommand<object> AbrirViewCommand { get; set; }
        public bool MostrarMenu
        {
            get => GetProperty(() => MostrarMenu);
            set => SetProperty(() => MostrarMenu, value);
        }

        #endregion Propriedades View

        #region Métodos IDisposable

        public override void Dispose()
        {
            // The teardown order matters: items are disposed before Itens is set to null, then the
            // session subscription and the Navigated handler are released.
            ParametroInformado -= OnParametroInformado;

            foreach (var item in Itens)
            {
                item.Dispose();
            }

            Itens.Clear();
            Itens = null;

            _sessaoAtualizadaEvent?.Dispose();
            _regionManager.Regions[Regioes.TrabalhoRegion].NavigationService.Navigated -= NavigationServiceOnNavigated;
            base.Dispose();
        }

        #endregion

        public void SetarMostrarMenu()
        {
            // True only if every view in the work region has IniciaisView in its ToString. An
            // empty region also gives true, because All is true on an empty sequence.
            MostrarMenu = _regionManager.Regions[Regioes.TrabalhoRegion].Views.All(a => a.ToString().Contains("IniciaisView"));
        }
    }
}
