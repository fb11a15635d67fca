/*
 * A base panel that loads the company's quick menus from the repository, filtered by locally saved
 * references. It keeps them in MenusRapidos and restores the selection to the last sold item when
 * the panel loads. Subclasses supply option selection, selling and most commands. Atualizar and
 * FecharMethod clear the list, and Load reloads it only when it is empty.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    public abstract class PainelMenuRapidoBase : UpdateViewBindableBase, IPainel
    {
        private readonly IMenuRapidoRepositoryRead _menuRapidoRepositoryRead;
        /// <summary>
        /// Protected so that subclasses can publish events; this class never uses it.
        /// </summary>
        protected readonly IEventPublisher EventPublisher;
        /// <summary>
        /// Load reads this field to reposition the menu. Nothing in this class assigns it.
        /// </summary>
        public ItemMenuRapidoViewModel ItemVendido;

        protected PainelMenuRapidoBase(IMenuRapidoRepositoryRead menuRapidoRepositoryRead,
                                       IEventPublisher eventPublisher, Seletor<IPainel> seletor)
        {
            _menuRapidoRepositoryRead = menuRapidoRepositoryRead;
            Seletor = seletor;
            EventPublisher = eventPublisher;
            // The command is created, but its can-execute returns false, so Ctrl+F7 stays disabled
            // here.
            CtrlF7Command = new DelegateCommand(() => { }, () => false);
            CtrlF5Command = new DelegateCommand(Atualizar);
            // Application.Current.MainWindow must exist when the panel is built. A window 1280
            // wide keeps scale 1, while one 1024 wide gets 0.8.
            Scale = Application.Current.MainWindow.ActualWidth >= 1280 ? new ScaleTransform(1, 1) : new ScaleTransform(0.8, 0.8);
        }

        public ScaleTransform Scale
        {
            get { return GetProperty(() => Scale); }
            set { SetProperty(() => Scale, value); }
        }

        public Seletor<IPainel> Seletor { get; set; }

        public Lista<MenuRapidoViewModel> MenusRapidos { get; set; } = new Lista<MenuRapidoViewModel>();


        public void Atualizar()
        {
            ThreadPrincipal.Executar(() =>
            {
                MenusRapidos.Limpar();
                CarregarMenusRapidos();
                // The positioning is delayed by 10 through DormirAsync, so it runs after the
                // reload has been added.
                DormirAsync(10, a =>
                {
                    MenusRapidos.PosicionarNoPrimeiro();
                });
            });
        }

        private void CarregarMenusRapidos()
        {
            var configuracaoMenusRapidosLocal = ConfiguracaoMenusRapidosLocal.Carregar();
            // When no local configuration exists, null is passed instead of a reference array.
            // TimeSpan.Zero is passed as given.
            var menusRapidos = _menuRapidoRepositoryRead.ObterParaRestaurante(DadosSistema.EmpresaLogada.Id, TimeSpan.Zero, configuracaoMenusRapidosLocal.IsNull() ? null : configuracaoMenusRapidosLocal.MenusRapidos.Select(x => x.Referencia).ToArray());
            // Menus are ordered by ObterOrdem() before they are wrapped.
            MenusRapidos.Adicionar(menusRapidos?.OrderBy(x => x.ObterOrdem()).Select(menuRapido => new MenuRapidoViewModel(menuRapido)).ToListEmptyWhenNull());
        }

        protected abstract void SelecionarOpcionais(Seletor<IPainel> seletor, ItemMenuRapidoSelecionadoComponentesEvent e);

        /// <summary>
        /// This does nothing by default; subclasses override it to sell.
        /// </summary>
        protected virtual void Vender(ItemMenuRapidoViewModel arg)
        {
            return;
        }

        /// <summary>
        /// Mesa mode gives "Mesas abertas"; every other TipoMesaConta value gives "Contas abertas".
        /// </summary>
        public string CtrlF7CommandDescricao => DadosSistema.TipoMesaConta == TipoMesaContaCliente.Mesa ? "Mesas abertas" : "Contas abertas";

        public void FecharMethod()
        {
            MenusRapidos.Limpar();
        }

        public void Load()
        {
            // A cleared list, for example after FecharMethod, makes Load fetch the menus again. A
            // filled one is reused.
            if (MenusRapidos.Numero == 0)
            {
                CarregarMenusRapidos();
            }
            ThreadPrincipal.Executar(() =>
            {
                DormirAsync(10, a =>
                {
                    // When no item has been sold, the current position is kept.
                    if (ItemVendido.IsNull()) return;

                    // The menu match ignores case, so "Bebidas" matches "BEBIDAS". The item match
                    // in the next line is exact.
                    MenusRapidos.Posicionar(x => x.Descricao.ToLower().Equals(ItemVendido.MenuRapidoDescricao.ToLower()));
                    MenusRapidos.ItemSelecionado.ItensMenuRapido.Posicionar(x => x.Descricao.Equals(ItemVendido.Descricao));
                });
            });
        }

        public void UnLoad()
        {
        }

        public virtual void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            // The panel is enabled only when the other selector currently shows a panel of type T.
            Habilitado = seletorDireito.Painel.Is<T>();
        }

        public bool PodeVoltar()
        {
            return true;
        }

        public bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            set { SetProperty(() => Habilitado, value); }
        }

        /// <summary>
        /// Of these commands, this class assigns only CtrlF5Command and CtrlF7Command; the rest are
        /// left for subclasses or callers.
        /// </summary>
        public ICommand<ItemMenuRapidoViewModel> VenderCommand { get; set; }
        public ICommand CtrlF2Command { get; set; }
        public ICommand CtrlF5Command { get; set; }
        public ICommand CtrlF7Command { get; set; }
        public ICommand CtrlF1Command { get; set; }

    }
}
