/*
 * Decides which home-screen tiles, each a (module name, view name) pair, are shown when the
 * initial view loads, and keeps the list of added tiles in step with the server. On each
 * CarregouInicialViewEvent, Tiles is cleared and AdicionouTileEvent is raised once per tile chosen
 * from the edition checks in DadosSistema and the session's pinned modules. This path only raises
 * events and does not add to Tiles itself. AdicionarTile and RemoverTile change Tiles, hook or
 * unhook the item's open-view handler, publish a tile event and send the whole list through
 * Salvar; AdicionarTileSemSalvar does the same without sending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Menus.Models.Menus.Principal;
using Prism.Modularity;
using Prism.Regions;
using static MelriRa.Infrastructure.Crosscutting.Constant.Regioes;

namespace Otus.Modulo.Menus.Services
{
    public interface ITilesService
    {
        List<Tuple<string, string>> Tiles { get; set; }
        event EventHandler<Tuple<string, string>> AdicionouTileEvent;
        void AdicionarTile(ItemMenuPrincipal itemMenuPrincipal);
        void AdicionarTileSemSalvar(ItemMenuPrincipal itemMenuPrincipal);
        void RemoverTile(ItemMenuPrincipal itemMenuPrincipal);
    }

    public class TilesService : UpdateViewBindableBase, ITilesService
    {
        private readonly IModuleManager _moduleManager;
        private readonly IRegionManager _regionManager;
        private readonly IEventPublisher _eventPublisher;
        private readonly IWService _service;
        private readonly ISessaoService _sessaoService;

        /// <summary>
        /// Fixed tiles for the Comercial and ZenriZoMEI checks; the session's pins play no part for
        /// them.
        /// </summary>
        private readonly List<Tuple<string, string>> _modulosBaseComercial = new List<Tuple<string, string>>()
        {
            new Tuple<string, string>("MovimentacaoModulo", "MovimentacoesEntradaView"),
            new Tuple<string, string>("MovimentacaoModulo", "MovimentacoesSaidaView"),
            new Tuple<string, string>("PontoDeVendaModulo", "PontoDeVendasView")
        };

        /// <summary>
        /// Default set of seven tiles, used while the session's PinAtualizado flag is false.
        /// </summary>
        private readonly List<Tuple<string, string>> _modulosBase = new List<Tuple<string, string>>()
        {
            new Tuple<string, string>("PessoaModulo", "PessoasView"),
            new Tuple<string, string>("ProdutoServicoModulo", "ProdutosServicosView"),
            new Tuple<string, string>("MovimentacaoModulo", "MovimentacoesEntradaView"),
            new Tuple<string, string>("MovimentacaoModulo", "MovimentacoesSaidaView"),
            new Tuple<string, string>("PontoDeVendaModulo", "PontoDeVendasView"),
            new Tuple<string, string>("PagamentoModulo", "PagamentosView"),
            new Tuple<string, string>("RecebimentoModulo", "RecebimentosView")

        };

        public List<Tuple<string, string>> Tiles { get; set; } = new List<Tuple<string, string>>();

        public event EventHandler<Tuple<string, string>> AdicionouTileEvent;

        public TilesService(IModuleManager moduleManager,
            IRegionManager regionManager,
            IEventPublisher eventPublisher,
            IWService service,
            ISessaoService sessaoService)
        {
            _moduleManager = moduleManager;
            _regionManager = regionManager;
            _eventPublisher = eventPublisher;
            _service = service;
            _sessaoService = sessaoService;

            // Subscribed once here, so every later load of the initial view resets Tiles before
            // the tile events are raised again.
            _eventPublisher.GetEvent<CarregouInicialViewEvent>(@event =>
            {
                Tiles.Clear();
                ObterModulosPinadosDoUsuario();
            });
        }

        private void ObterModulosPinadosDoUsuario()
        {
            var modulos = _sessaoService.Sessao.ModulosPinados.ToListEmptyWhenNull();
            var pinAtualizado = _sessaoService.Sessao.PinAtualizado;

            // The checks run in order and the first match wins. If none matches, no tile event is
            // raised. Gerencial is capped at 7 pinned tiles, and the administrator checks have no
            // cap.
            if (DadosSistema.PodeExecutarFuncao(typeof(Comercial), typeof(ZenriZoMEI)))
            {
                foreach (var item in _modulosBaseComercial)
                {
                    OnAdicionouTileEvent(item);
                }
            }
            else if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial)))
            {
                AdicionarModulosBase(pinAtualizado, modulos, 7);
            }
            else if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)))
            {
                AdicionarModulosBase(pinAtualizado, modulos, int.MaxValue);
            }
        }

        private void AdicionarModulosBase(bool pinAtualizado, IEnumerable<ModuloPinado> modulos, int limite)
        {
            // This gives the smaller of the count and the limit. With 10 pinned and a limit of 7
            // the result is 7; with 4 pinned it is 4; with int.MaxValue every pinned module is
            // kept.
            var qtd = modulos.Count() < limite
                ? modulos.Count()
                : modulos.Count() > limite
                    ? limite
                    : modulos.Count();

            // Until the pins have been updated, the base list is used and the limit is not
            // applied.
            if (!pinAtualizado)
            {
                AdicionarTileModulo(_modulosBase);
                return;
            }

            // Take keeps the pinned order and drops anything past qtd.
            var modulosConvert = modulos.Select(x => new Tuple<string, string>(x.Modulo, x.View)).Take(qtd);
            AdicionarTileModulo(modulosConvert);
        }

        private void AdicionarTileModulo(IEnumerable<Tuple<string, string>> modulos)
        {
            // When the point of sale cannot be opened, every PontoDeVendaModulo pair is dropped.
            // For the base list this leaves 6 tiles.
            var modulosFiltrar = !DadosSistema.PodeAbrirPontoDeVenda()
                ? modulos.Where(x => !x.Item1.Equals("PontoDeVendaModulo")).ToListEmptyWhenNull()
                : modulos;

            foreach (var item in modulosFiltrar)
            {
                OnAdicionouTileEvent(item);
            }
        }

        public void AdicionarTile(ItemMenuPrincipal itemMenuPrincipal)
        {
            try
            {
                // The exceptions below exist only to reach the catch, which shows the message;
                // nothing is rethrown. With 7 tiles already present, an eighth add under Gerencial
                // is refused.
                if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial)) && Tiles.Count >= 7)
                {
                    throw new Exception("Número máximo de itens na tela inicial excedido para versão atual do sistema.");
                }

                // Under Comercial this method never adds a tile.
                if (DadosSistema.PodeExecutarFuncao(typeof(Comercial)))
                {
                    throw new Exception("Não é possível adicionar mais módulos na tela inicial nesta versão do sistema.");
                }

                AdicionarTileSemSalvar(itemMenuPrincipal);
                Salvar();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public void AdicionarTileSemSalvar(ItemMenuPrincipal itemMenuPrincipal)
        {
            // A pair already present is skipped silently: no handler is attached and no event is
            // published. AdicionarTile still calls Salvar afterwards.
            if (Tiles.Any(x => x.Item1 == itemMenuPrincipal.NomeModulo
                               && x.Item2 == itemMenuPrincipal.NomeView)) { return; }

            Tiles.Add(new Tuple<string, string>(itemMenuPrincipal.NomeModulo, itemMenuPrincipal.NomeView));
            // Lets the tile open its view. RemoverTile detaches this same handler.
            itemMenuPrincipal.AbrirViewEvent += ItemMenuPrincipalOnAbrirViewEvent;

            _eventPublisher.Publish(new AdicionouTilePrincipalEvent(itemMenuPrincipal.Tile));
        }

        private void ItemMenuPrincipalOnAbrirViewEvent(object sender, ItemMenuPrincipal itemMenuPrincipal)
        {
            _moduleManager.LoadModule(itemMenuPrincipal.NomeModulo);
            // The module is loaded before navigating so that its views can be resolved by name in
            // TrabalhoRegion.
            _regionManager.Regions[TrabalhoRegion].RequestNavigate(itemMenuPrincipal.NomeView, itemMenuPrincipal.Parameters);
        }

        /// <summary>
        /// Sends every pair in Tiles as a ModuloPinadoDto through a channel to
        /// AtualizarModulosPinados. Callers do not await it, and any exception is caught and
        /// dropped, so they get no sign of a failed save.
        /// </summary>
        private async void Salvar()
        {
            try
            {
                await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IUsuarioModuleService, System.Threading.Tasks.Task>(s => s.AtualizarModulosPinados(Tiles.Select(x => new ModuloPinadoDto { Modulo = x.Item1, View = x.Item2 })));
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public void RemoverTile(ItemMenuPrincipal itemMenuPrincipal)
        {
            try
            {
                // This check also covers ZenriZoMEI, which AdicionarTile does not test.
                if (DadosSistema.PodeExecutarFuncao(typeof(Comercial), typeof(ZenriZoMEI)))
                {
                    throw new Exception("Não é possível remover módulos da tela inicial nesta versão do sistema.");
                }

                // When no pair matches, FirstOrDefault returns null and Remove leaves the list
                // unchanged, but the event is still published and the save still runs.
                Tiles.Remove(Tiles.FirstOrDefault(x => x.Item1 == itemMenuPrincipal.NomeModulo
                                                       && x.Item2 == itemMenuPrincipal.NomeView));
                itemMenuPrincipal.AbrirViewEvent -= ItemMenuPrincipalOnAbrirViewEvent;

                _eventPublisher.Publish(new RemoveuTilePrincipalEvent(itemMenuPrincipal.Tile));
                Salvar();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        protected virtual void OnAdicionouTileEvent(Tuple<string, string> e)
        {
            AdicionouTileEvent?.Invoke(this, e);
        }
    }
}
