/*
 * Quick-sale menu panel for the point of sale, hosted in the left panel selector. Selling an item
 * goes through published events. Items with menu groups open the additions panel, and items with
 * optional components open the components panel. Any other item is published for sale at once, and
 * the sell event brings this panel back before publishing. Until SetarModoFuncionamento runs,
 * _modoFuncionamento is null, so the handlers and commands that use it cannot work. That call also
 * subscribes to the emitter's loaded, ready and error streams to switch Habilitado on and off, and
 * copies the result to the open-tables panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class
        PainelMenuRapidoPontoDeVenda : PainelMenuRapido<ItemMenuRapidoSelecionadoPontoDeVendaEvent>,
            IPainelEsquerdo
    {
        private IEmissorService _emissor;
        private CompositeDisposable _disposable;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Becomes true only when the emitter reports loaded and is never reset; Habilitar does
        /// nothing until then.
        /// </summary>
        private bool _carregado;
        private IModoFuncionamento _modoFuncionamento;
        /// <summary>
        /// Filled from the NFC-e emitter's offline stream; while true, the open-tables and
        /// code-entry commands cannot execute.
        /// </summary>
        public bool PdvEstadoOffline;

        #region Properties

        public ICommand CtrlWCommand { get; set; }

        public IReadOnlyCollection<string> Atalhos { get; } = new List<string>();

        public IEnumerable<ItemMenuAtalho> MenuRibbon { get; } = Enumerable.Empty<ItemMenuAtalho>();

        #endregion Properties

        #region Construtores

        public PainelMenuRapidoPontoDeVenda(
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead, IEventPublisher eventPublisher,
            Seletor<IPainel> seletorEsquerdo, Seletor<IPainel> seletorDireito) : base(menuRapidoRepositoryRead, eventPublisher, seletorEsquerdo)
        {
            _seletorEsquerdo = seletorEsquerdo;
            CtrlF7Command = new DelegateCommand(MesasContasAbertas, PodeMesasContasAbertas);
            // Its can-execute always returns false, so this shortcut never runs.
            CtrlF1Command = new DelegateCommand(() => { }, () => false);
            EventPublisher.GetEvent<ItemMenuRapidoSelecionadoAdicionaisPontoVendaEvent>(e =>
            {
                // Reacts to the additions event that Vender publishes for items with menu groups.
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelMenuRapidoAdicionaisPontoVenda>();
            });
            EventPublisher.GetEvent<ItemMenuRapidoSelecionadoComponentesPontoVendasEvent>(e =>
            {
                SelecionarOpcionais(seletorEsquerdo, e);
            });
            EventPublisher.GetEvent<VenderItemMenuRapidoPontoVendaEvent>(e =>
            {
                // Reselects this panel first, so the sale is published with the quick menu active
                // again.
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelMenuRapidoPontoDeVenda>();
                PublicarEventoVenderItemMenuRapido(e.ItemMenuRapidoViewModel);
            });
            CtrlWCommand = new DelegateCommand(() =>
            {
                // After the current left panel closes, a menu panel still in the history is
                // reselected. If none is there and no instance of this panel remains either, every
                // left panel closes. In all cases focus goes to the fiscal document panel on the
                // right, when it exists.
                _seletorEsquerdo.Fechar();
                if (_seletorEsquerdo.Historico.Any(x => x.Is<PainelCardapioPontoDeVenda>()))
                {
                    _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelCardapioPontoDeVenda>();
                }
                else if (!_seletorEsquerdo.Historico.Any(x => x.Is<PainelMenuRapidoPontoDeVenda>()))
                {
                    _seletorEsquerdo.FecharTudo();
                }
                seletorDireito.Get<PainelDocumentoFiscal>()?.Informacao.ControlarFoco();

            });
        }

        #endregion Construtores

        protected override void SelecionarOpcionais(Seletor<IPainel> seletor, ItemMenuRapidoSelecionadoComponentesEvent e)
        {
            // The components panel gets the item before it is selected, so it already shows that
            // item's components when it appears.
            seletor.Get<PainelMenuRapidoComponentesPontoVenda>().SelecionouItemMenuRapido(e.ItemMenuRapidoViewModel);
            seletor.Selecionar<PainelMenuRapidoComponentesPontoVenda>();
        }

        protected override void Vender(ItemMenuRapidoViewModel arg)
        {
            // Menu groups are checked before optional components. An item with a group and an
            // optional component only opens the additions panel.
            if (arg.ItemMenuRapido.GruposMenu.Any())
            {
                EventPublisher.Publish(new ItemMenuRapidoSelecionadoAdicionaisPontoVendaEvent(arg));
                return;
            }
            if (arg.ItemMenuRapido.Componentes.Any(x => x.Opcional))
            {
                EventPublisher.Publish(new ItemMenuRapidoSelecionadoComponentesPontoVendasEvent(arg));
                return;
            }
            PublicarEventoVenderItemMenuRapido(arg);
        }

        private bool PodeMesasContasAbertas()
        {
            // The PDV must be online, this panel enabled, and an open-tables panel registered on
            // the left; a null Get disables the shortcut.
            return !PdvEstadoOffline && Habilitado && _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>().IsNotNull();
        }

        private void MesasContasAbertas()
        {
            try
            {
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelMesasContasAbertasPontoDeVenda>();
            }
            catch (Exception)
            {
                // Failures while switching panels are caught and shown in a dialog instead of
                // propagating.
                DialogoFactory.MostrarDialogoConfirma("Não foi possível alterar para o lançamento por código", false);
            }
        }

        protected override bool PodeAlterarParaLancamentoPorCodigo()
        {
            return !PdvEstadoOffline && Habilitado && _seletorEsquerdo.Get<PainelLancamentoCodigoPontoDeVenda>().IsNotNull();
        }

        protected override void AlterarParaLancamentoPorCodigo()
        {
            try
            {
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelLancamentoCodigoPontoDeVenda>();
                _modoFuncionamento.SeletorDireito.Get<PainelDocumentoFiscal>()?.Informacao.ControlarFoco();
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível alterar para o lançamento por código", false);
            }
        }

        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            _modoFuncionamento = modoFuncionamento;
            _emissor = modoFuncionamento.EmissorService;
            // Old subscriptions are disposed first, so a second call with another mode leaves no
            // earlier emitter handlers active.
            _disposable?.Dispose();
            // Bindings re-read Habilitado right away, before any emitter event arrives.
            RaisePropertyChanged(() => Habilitado);
            _disposable = new CompositeDisposable()
            {
                _emissor.WhenEmissorCarregadoEvent.Subscribe(x =>
                {
                    Habilitado = true;
                    _carregado = true;
                    _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()?.SetarHabilitado(Habilitado);
                }),
                _emissor.WhenEmissorProntoEvent.Subscribe(x =>
                {
                    // Follows the emitter's Pronto flag, so the ready event can enable or disable
                    // the panel.
                    Habilitado = _emissor.Pronto;
                    _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()?.SetarHabilitado(Habilitado);
                }),
                _emissor.WhenEmissorErroEvent.Subscribe(x =>
                {
                    Habilitado = false;
                    _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()?.SetarHabilitado(Habilitado);
                })
            };
            // Only an emitter that converts to NfceService feeds PdvEstadoOffline; with any other
            // emitter it keeps its current value.
            if (_emissor.To<NfceService>() is NfceService nfceService)
            {
                nfceService.WhenPdvOfflineEventEvent.Subscribe(x =>
                {
                    PdvEstadoOffline = x;
                });
            }
            // Child panels get the same mode only if the left selector has them registered.
            _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()?.SetarModoFuncionamento(modoFuncionamento);
            _seletorEsquerdo.Get<PainelLancamentoCodigoPontoDeVenda>()?.SetarModoFuncionamento(modoFuncionamento);
        }

        public override void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            // Calls made before the emitter has loaded are dropped, not queued.
            if (_carregado)
            {
                base.Habilitar<T>(seletorDireito);
            }
        }
    }
}
