/*
 * Backs the restaurant menu panel. It loads the logged-in company's menus from the read
 * repository, filtered by the locally saved menu configuration, and orders them by ObterOrdem.
 * Loading happens in Load when the list is empty, in Atualizar on CtrlF5Command, and whenever an
 * ExecutouLogonEvent is published. After Load it selects the menu and item named by ItemVendido,
 * if one is set. Habilitado follows the type of the panel in the right-hand selector, and
 * subclasses supply SelecionarOpcionais.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public abstract class PainelCardapioBase : UpdateViewBindableBase, IPainel
    {
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;
        protected readonly IEventPublisher EventPublisher;

        public Seletor<IPainel> Seletor { get; set; }
        public Lista<CardapioViewModel> Cardapios { get; set; } = new Lista<CardapioViewModel>();
        /// <summary>
        /// When set, Load uses it to select the matching menu and item. When null, the current
        /// position is left untouched.
        /// </summary>
        public ItemCardapioViewModel ItemVendido;


        public ScaleTransform Scale
        {
            get => GetProperty<ScaleTransform>(() => Scale);
            set => SetProperty(() => Scale, value);
        }

        protected PainelCardapioBase(ICardapioRepositoryRead cardapioRepositoryRead, IEventPublisher eventPublisher, Seletor<IPainel> seletor)
        {
            _cardapioRepositoryRead = cardapioRepositoryRead;
            Seletor = seletor;
            EventPublisher = eventPublisher;
            // CtrlF7 is bound to a command whose can-execute always returns false, so it stays
            // disabled.
            CtrlF7Command = new DelegateCommand(() => { }, () => false);
            CtrlF5Command = new DelegateCommand(Atualizar);
            // Reloading on logon makes the list follow the company in DadosSistema.EmpresaLogada.
            EventPublisher.GetEvent<ExecutouLogonEvent>()
                .Subscribe(e => { Atualizar(); });

            // A window at least 1280 wide keeps full size, while a 1024-wide window gets a 0.8
            // scale on both axes. The width is read only once, here.
            Scale = Application.Current.MainWindow.ActualWidth >= 1280 ? new ScaleTransform(1, 1) : new ScaleTransform(0.8, 0.8);
        }

        private void Atualizar()
        {
            // The whole reload runs through ThreadPrincipal.Executar. The list is cleared first,
            // so a reload replaces the menus instead of appending to them.
            ThreadPrincipal.Executar(() =>
            {
                Cardapios.Limpar();

                var cardapios = ConfiguracaoCardapiosLocal.Carregar();
                // With no saved configuration the filter argument is null. Otherwise it is the
                // Referencia of each configured menu.
                var data = _cardapioRepositoryRead.ObterParaRestaurante(DadosSistema.EmpresaLogada.Id, TimeSpan.Zero, cardapios == null ? null : cardapios.Cardapios.Select(x => x.Referencia).ToArray());

                // If the repository returns null, data?. makes the chain null, and
                // ToListEmptyWhenNull is applied to that result.
                Cardapios.Adicionar(data?.OrderBy(x => x.ObterOrdem()).Select(cardapio => new CardapioViewModel(cardapio)).ToListEmptyWhenNull());

                // Positioning on the first menu is deferred through DormirAsync(10, ...) instead
                // of being done right after adding.
                DormirAsync(10, a =>
                {
                    Cardapios.PosicionarNoPrimeiro();
                });
            });
        }

        public string CtrlF7CommandDescricao
        {
            get
            {
                // The label names the other mode: in Mesa mode the shortcut is described as open
                // accounts, otherwise as open tables.
                if (DadosSistema.TipoMesaConta == TipoMesaContaCliente.Mesa)
                    return "Contas abertas";

                return "Mesas abertas";
            }
        }

        public void FecharMethod()
        {
            Cardapios.Limpar();
        }

        public void Load()
        {
            // Only an empty list is filled here. An existing list is kept as is, unlike Atualizar,
            // which always clears and reloads.
            if (Cardapios.Numero == 0)
            {
                var cardapios = ConfiguracaoCardapiosLocal.Carregar();
                var data = _cardapioRepositoryRead.ObterParaRestaurante(DadosSistema.EmpresaLogada.Id, TimeSpan.Zero, cardapios == null ? null : cardapios.Cardapios.Select(x => x.Referencia).ToArray());

                Cardapios.Adicionar(data?.OrderBy(x => x.ObterOrdem()).Select(cardapio => new CardapioViewModel(cardapio)).ToListEmptyWhenNull());
                Cardapios.PosicionarNoPrimeiro();
            }

            ThreadPrincipal.Executar(() =>
            {
                DormirAsync(10, a =>
                {
                    if (HelperObject.IsNull(ItemVendido))
                        return;

                    // The menu is matched on Descricao ignoring case via ToLower. The item inside
                    // the selected menu must match Descricao exactly.
                    Cardapios.Posicionar(x => x.Descricao.ToLower().Equals(ItemVendido.CardapioDescricao.ToLower()));
                    Cardapios.ItemSelecionado.ItensCardapio.Posicionar(x => x.Descricao.Equals(ItemVendido.Descricao));
                });
            });
        }

        public void UnLoad()
        {
        }

        public virtual void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            // True only when the right-hand selector currently holds a panel that
            // HelperObject.Is<T> accepts as T.
            Habilitado = HelperObject.Is<T>(seletorDireito.Painel);
        }

        public bool PodeVoltar()
        {
            return true;
        }
        
        #region Habilitar

        public bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            set { SetProperty(() => Habilitado, value); }
        }

        #endregion

        #region Observacao

        public string TextoObservacao
        {
            get { return GetProperty(() => TextoObservacao); }
            set { SetProperty(() => TextoObservacao, value); }
        }

        #endregion

        public ICommand<ItemCardapioViewModel> VenderCommand { get; set; }
        public ICommand<ObservacaoViewModel> AdicionarObservacaoCommand { get; set; }
        public ICommand<string> AdicionarObservacaoDigitadaCommand { get; set; }
        public ICommand CtrlF2Command { get; set; }
        public ICommand CtrlF5Command { get; set; }
        public ICommand CtrlF7Command { get; set; }
        public ICommand AltMCommand { get; set; }

        protected abstract void SelecionarOpcionais(Seletor<IPainel> seletor, Events.ItemCardapioSelecionadoComponentesEvent e);

        protected virtual void Vender(ItemCardapioViewModel arg)
        {
        }
    }
}
