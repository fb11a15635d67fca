/*
 * Keeps a list of quick-access menu items and opens a chosen item by loading its Prism module and
 * then navigating the work region to its view. It also remembers the five most recently opened
 * items. Items come in through AdicionarModulo, which subscribes to each item's open event. The
 * constructor subscribes to published events that open the point-of-sale or self-service scale
 * view after login, or the point of sale when an iFood order is invoiced. PodeUsar combines the
 * blocked flag, whether any items exist, and the internal _podeUsar flag. Setting SistemaBloqueado
 * to true unsubscribes and drops every item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Modularity;
using Prism.Regions;

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// The service is both a bindable object, so SistemaBloqueado raises change notifications, and
    /// an implementation of DalroTorRapidoService.
    /// </summary>
    public class AcessoRapidoService : BindableBase, DalroTorRapidoService
    {
        public IList<ItemAcessoRapido> Itens { get; set; } = new List<ItemAcessoRapido>();

        private readonly IModuleManager _moduleManager;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Starts false; set to true whenever an item is added, and recalculated from PodeUsar when
        /// the initial view finishes loading.
        /// </summary>
        private bool _podeUsar;
        /// <summary>
        /// Most recently opened item first; the open handler trims it so it never holds more than
        /// five entries.
        /// </summary>
        private readonly IList<ItemAcessoRapido> _ultimosAbertos = new List<ItemAcessoRapido>();

        public AcessoRapidoService(IEventPublisher eventPublisher, IModuleManager moduleManager,
            IRegionManager regionManager)
        {
            _moduleManager = moduleManager;
            _regionManager = regionManager;

            _podeUsar = false;

            // Evaluates PodeUsar, which already includes _podeUsar. The flag therefore stays true
            // only if items were added earlier and the system is not blocked. Otherwise it becomes
            // false.
            eventPublisher.GetEvent<CarregouInicialViewEvent>(@event => { _podeUsar = PodeUsar; });

            eventPublisher.GetEvent<AbrirPontoDeVendaAoLogarEvent>(@event =>
            {
                var item = Itens.FirstOrDefault(a => a.NomeModulo.Equals("PontoDeVendaModulo"));

                // Does nothing when the user has no point-of-sale item or the setting to open it
                // on login is off.
                if (!item.IsNotNull() || !DadosSistema.AbrirPontoDeVendaAoLogar())
                    return;

                // The module is loaded before the navigation request so that its view can be
                // resolved in the work region.
                _moduleManager.LoadModule(item.NomeModulo);

                _regionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate(item.NomeView, item.Parameters);
            });

            eventPublisher.GetEvent<FaturarPedidoIfoodPdvEvent>(@event =>
            {
                var item = Itens.FirstOrDefault(a => a.NomeModulo.Equals("PontoDeVendaModulo"));

                // Without a point-of-sale item, the pending order is withdrawn before the user is
                // told they lack access, so it is not left waiting.
                if (item.IsNull())
                {
                    FaturarPedidoIfoodPdvEvent.RetirarPedidoPendente();
                    DialogoFactory.MostrarDialogoConfirma("Usuário sem acesso ao Ponto de vendas.", false, HorizontalAlignment.Center);
                    return;
                }

                _moduleManager.LoadModule(item.NomeModulo);

                _regionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate(item.NomeView, item.Parameters);
            });


            eventPublisher.GetEvent<AbrirAutoatendimentoBalancaAoLogarEvent>(@event =>
            {
                var item = Itens.FirstOrDefault(a => a.NomeModulo.Equals("AutoatendimentoBalancaModulo"));

                if (!item.IsNotNull() || !DadosSistema.AbrirAutoatendimentoBalancaAoLogar())
                    return;

                _moduleManager.LoadModule(item.NomeModulo);

                _regionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate(item.NomeView, item.Parameters);
            });
        }

        /// <summary>
        /// Replaces any item with the same NomeView. The old item's handler is detached first, so a
        /// replaced item can no longer trigger navigation.
        /// </summary>
        public void AdicionarModulo(ItemAcessoRapido modulo)
        {
            if (Itens.Any(x => x.NomeView == modulo.NomeView))
            {
                var item = Itens.FirstOrDefault(x => x.NomeView == modulo.NomeView);

                if (item == null) return;

                item.AbrirViewEvent -= ItemMenuPrincipalOnAbrirViewEvent;
                Itens.Remove(item);
            }

            modulo.AbrirViewEvent += ItemMenuPrincipalOnAbrirViewEvent;
            Itens.Add(modulo);

            _podeUsar = Itens.Any();
        }

        /// <summary>
        /// Runs when an item raises AbrirViewEvent. While no shift is open, the six listed
        /// movement, people, receipt, payment and account views are refused with a dialog, and
        /// every other view opens normally.
        /// </summary>
        private void ItemMenuPrincipalOnAbrirViewEvent(object sender, ItemAcessoRapido item)
        {
            if (!DadosSistema.TurnoAberto)
            {
                if (item.NomeView.Equals("MovimentacoesSaidaView") || item.NomeView.Equals("MovimentacoesEntradaView") ||
                    item.NomeView.Equals("PessoasView") || item.NomeView.Equals("RecebimentosView") ||
                    item.NomeView.Equals("PagamentosView") || item.NomeView.Equals("MovimentosContaView"))
                {
                    DialogoFactory.MostrarDialogoConfirma("É necessário realizar a abertura do turno! Acesse 'Auxiliares > Turnos' ou, 'Menu administrativo' no Ponto de vendas", false, HorizontalAlignment.Center);
                    return;
                }
                    
            }


            
            _moduleManager.LoadModule(item.NomeModulo);
            _regionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate(item.NomeView, item.Parameters);

            // Drops an earlier entry with the same Descricao so the item moves to the front
            // instead of appearing twice. Example: [A,B,C,D,E] then opening C gives [C,A,B,D,E],
            // and opening a new F gives [F,C,A,B,D].
            _ultimosAbertos.Remove(_ultimosAbertos?.FirstOrDefault(x => x.Descricao == item.Descricao));

            _ultimosAbertos.Insert(0, item);

            // Removing index 5 repeatedly cuts the list back to its first five entries.
            while (_ultimosAbertos.Count > 5)
                _ultimosAbertos.RemoveAt(5);
        }

        /// <summary>
        /// Returns items whose OpcoesBusca contains the text after both sides are lower-cased and
        /// stripped of diacritics, so "Pedido" matches "pédido". A null argument throws when
        /// ToLower is called on it.
        /// </summary>
        public IList<ItemAcessoRapido> Pesquisar(string informacao)
        {
            var itens = new List<ItemAcessoRapido>();

            itens.AddRange(Itens.Where(x =>
                x.OpcoesBusca.ToLower().RemoveDiacritics().Contains(informacao.ToLower().RemoveDiacritics())));

            return itens;
        }

        /// <summary>
        /// Returns a new list, so callers cannot change the internal history.
        /// </summary>
        public IList<ItemAcessoRapido> UltimosModulos => _ultimosAbertos.Take(5).ToList();

        public bool PodeUsar => !SistemaBloqueado && Itens.Any() && _podeUsar;

        public ICommand AbrirAcessoRapidoCommand { get; set; }

        /// <summary>
        /// When set to true, every item's open handler is detached and the list is cleared, which
        /// also makes PodeUsar false.
        /// </summary>
        public bool SistemaBloqueado
        {
            get { return GetProperty(() => SistemaBloqueado); }
            set
            {
                SetProperty(() => SistemaBloqueado, value, () =>
                {
                    if (value)
                    {
                        foreach (var item in Itens)
                        {
                            item.AbrirViewEvent -= ItemMenuPrincipalOnAbrirViewEvent;
                        }
                        Itens.Clear();
                    }
                        
                });
            }
        }
    }
}
