/*
 * Drives the point-of-sale menu panel and the switching of left-side panels around a sale. Vender
 * sends a chosen item to the add-ons panel, to the optional-components panel or straight to sale.
 * The events it publishes return to the constructor's subscriptions, which select the matching
 * left panel or, for a sale, switch back here and publish it. SetarModoFuncionamento must run
 * before those handlers or the commands fire, because they use the stored mode. It also links the
 * emitter's loaded, ready and error events to Habilitado and passes the mode on to the open-tables
 * and code-entry panels. Habilitar is ignored until the emitter has reported it is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using Otus.Modulo.PontoDeVendas.Infra;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using MelriRa.Application.Main.Dto.Concentrador.Events.Pdv;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EmissaoFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelCardapioPontoDeVenda : PainelCardapio<ItemCardapioSelecionadoPontoDeVendaEvent, ObservacaoSelecionadaPontoDeVendaEvent>, IPainelEsquerdo
    {
        private IEmissorService _emissor;
        private CompositeDisposable _disposable;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Set only by the emitter's loaded event and never cleared; it gates Habilitar.
        /// </summary>
        private bool _carregado;
        private IModoFuncionamento _modoFuncionamento;
        /// <summary>
        /// Updated from the NFC-e service's offline event; while true, the Ctrl+F7 command is
        /// disabled.
        /// </summary>
        public bool PdvEstadoOffline;
        public IReadOnlyCollection<string> Atalhos { get; } = new List<string>();
        public IEnumerable<ItemMenuAtalho> MenuRibbon { get; } = Enumerable.Empty<ItemMenuAtalho>();

        public PainelCardapioPontoDeVenda(ICardapioRepositoryRead cardapioRepositoryRead, IEventPublisher eventPublisher,
            Seletor<IPainel> seletorEsquerdo) : base(cardapioRepositoryRead, eventPublisher, seletorEsquerdo)
        {
            _seletorEsquerdo = seletorEsquerdo;

            // Ctrl+F7 opens the open tables/accounts panel, and only while the point of sale is
            // online and the panel is enabled.
            CtrlF7Command = new DelegateCommand(MesasContasAbertas, PodeMesasContasAbertas);
            // Alt+M is always disabled here: its CanExecute returns false and its action does
            // nothing.
            AltMCommand = new DelegateCommand(() => { }, () => false);

            // These handlers read _modoFuncionamento, which is assigned only in
            // SetarModoFuncionamento.
            eventPublisher.GetEvent<ItemCardapioSelecionadoAdicionaisPontoVendaEvent>(e =>
            {
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelCardapioAdicionaisPontoVenda>();
            });

            // Unlike the other handlers, this one uses the selector given to the constructor
            // rather than the mode's left selector.
            eventPublisher.GetEvent<ItemCardapioSelecionadoComponentesPontoVendasEvent>(e => { SelecionarOpcionais(seletorEsquerdo, e); });

            eventPublisher.GetEvent<VenderItemCardapioPontoVendaEvent>(e =>
            {
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelCardapioPontoDeVenda>();
                PublicarEventoVenderItemCardapio(e.ItemCardapioViewModel);
            });
        }

        /// <summary>
        /// The item is loaded into the components panel before it is selected, so the panel opens
        /// already showing that item.
        /// </summary>
        protected override void SelecionarOpcionais(Seletor<IPainel> seletor, ItemCardapioSelecionadoComponentesEvent e)
        {
            seletor.Get<PainelComponentesPontoVenda>().SelecionouItemCardapio(e.ItemCardapioViewModel);
            seletor.Selecionar<PainelComponentesPontoVenda>();
        }

        /// <summary>
        /// Add-ons take priority. An item with 2 add-ons and 1 optional component goes to the
        /// add-ons panel, an item with only optional components goes to the components panel, and
        /// an item with neither is sold at once.
        /// </summary>
        protected override void Vender(ItemCardapioViewModel arg)
        {
            if (arg.ItemCardapio.Adicionais.Any())
                EventPublisher.Publish(new ItemCardapioSelecionadoAdicionaisPontoVendaEvent(arg));
            else if (arg.ItemCardapio.Componentes.Any(x => x.Opcional))
                EventPublisher.Publish(new ItemCardapioSelecionadoComponentesPontoVendasEvent(arg));
            else PublicarEventoVenderItemCardapio(arg);
        }

        private bool PodeMesasContasAbertas() => !PdvEstadoOffline && Habilitado;

        private void MesasContasAbertas()
        {
            try
            {
                // Any exception during the switch is caught and shown as a dialog, so the command
                // never throws to the view.
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelMesasContasAbertasPontoDeVenda>();
            }
            catch (System.Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível alterar para o lançamento por código", false);
            }
        }

        protected override void AlterarParaLancamentoPorCodigo()
        {
            try
            {
                _modoFuncionamento.SeletorEsquerdo.Selecionar<PainelLancamentoCodigoPontoDeVenda>();
                // After the switch to code entry, focus moves to the right-side fiscal document,
                // if that panel exists.
                _modoFuncionamento.SeletorDireito.Get<PainelDocumentoFiscal>()?.Informacao.ControlarFoco();
            }
            catch (System.Exception)
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível alterar para o lançamento por código", false);
            }
        }

        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            _modoFuncionamento = modoFuncionamento;
            _emissor = modoFuncionamento.EmissorService;
            // Disposing the previous subscriptions keeps a second call from leaving handlers
            // attached to the old emitter.
            _disposable?.Dispose();

            // Raised at once so bindings read Habilitado again before any emitter event arrives.
            RaisePropertyChanged(() => Habilitado);

            // Each handler copies the new Habilitado value to the open-tables panel so both panels
            // stay enabled or disabled together.
            _disposable = new CompositeDisposable
            {
                _emissor.WhenEmissorCarregadoEvent.Subscribe(x =>
                {
                    Habilitado = true;
                    _carregado = true;
                    _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()?.SetarHabilitado(Habilitado);
                }),
                _emissor.WhenEmissorProntoEvent.Subscribe(x =>
                {
                    // The ready event takes its value from the emitter's Pronto flag, so it can
                    // enable or disable the panel.
                    Habilitado = _emissor.Pronto;
                    _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()?.SetarHabilitado(Habilitado);
                }),
                _emissor.WhenEmissorErroEvent.Subscribe(x =>
                {
                    Habilitado = false;
                    _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()?.SetarHabilitado(Habilitado);
                })
            };

            // Subscribed only when the emitter converts to NfceService; this subscription is not
            // added to _disposable, so a later call does not dispose it.
            HelperObject.To<NfceService>(_emissor)?.WhenPdvOfflineEventEvent.Subscribe(x => PdvEstadoOffline = x);

            // The open-tables and code-entry panels receive the same mode, so all three switch
            // panels through the same selectors.
            _seletorEsquerdo.Get<PainelMesasContasAbertasPontoDeVenda>()?.SetarModoFuncionamento(modoFuncionamento);
            _seletorEsquerdo.Get<PainelLancamentoCodigoPontoDeVenda>()?.SetarModoFuncionamento(modoFuncionamento);
        }

        public override void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            // Before the loaded event, enabling requests are dropped rather than queued.
            if (!_carregado) return;

            base.Habilitar<T>(seletorDireito);
        }
    }
}
