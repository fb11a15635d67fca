/*
 * Abstract base for a point-of-sale working mode. Its constructor builds a left and a right panel
 * selector and fills them from the Unity container: panels picked by the session company's
 * RamoAtividade, then a common set. It also binds Esc, Ctrl+W and F1 to those selectors. Load must
 * run before the mode is used: it loads the current panels, hands this mode to TefService and the
 * left panels, subscribes the right-hand document panels to their events and fills the currency
 * data; UnLoad drops those subscriptions. Two flags shared with an emitter event decide when the
 * fiscal pre-document is reloaded.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Moedas;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using PainelEsquerdoComercio = Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelEsquerdoComercio;
using PainelEsquerdoPosto = Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelEsquerdoPosto;
using PainelEsquerdoQrCode = Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelEsquerdoQrCode;
using PainelEsquerdoTotalizacao = Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelEsquerdoTotalizacao;
using PainelEsquerdoTotalizacaoTeclado = Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelEsquerdoTotalizacaoTeclado;
using PainelEstornarMesaContaCredito = Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelEstornarMesaContaCredito;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    /// <summary>
    /// Subclasses supply Descricao, Cor and the default image through the protected setters. The
    /// constructor does all panel wiring, so a subclass constructor runs after both selectors are
    /// already filled.
    /// </summary>
    public abstract class ModoFuncionamentoBase : BindableBase, IModoFuncionamento
    {
        public ICommand F1Command { get; set; }
        public ICommand F12Command { get; set; }
        public ICommand EscCommand { get; set; }
        public ICommand CtrlWCommand { get; set; }

        public virtual string Descricao { get; protected set; }
        public virtual ICor Cor { get; protected set; }
        /// <summary>
        /// Built again on every read, so it always shows the user name of the session as it is at
        /// that moment.
        /// </summary>
        public virtual string Informacao => $@"ATALHOS: F1   OPERADOR: {_sessaoService.Sessao.NomeUsuario}  ";
        public virtual string NomeImagemPadraoPontoDeVenda { get; protected set; }
        /// <summary>
        /// Starts as true; only a subclass can change it through the protected setter.
        /// </summary>
        public virtual bool Habilitado { get; protected set; } = true;

        public IPainelTitulo PainelTitulo { get; protected set; }
        public Seletor<IPainel> SeletorEsquerdo { get; protected set; }
        public Seletor<IPainel> SeletorDireito { get; protected set; }
        public IPainelMensagem PainelMensagem { get; protected set; }
        /// <summary>
        /// Replaced by each SetarAtalho call, so only the most recent shortcut is bound.
        /// </summary>
        public ICommand AtalhoCommand { get; protected set; }
        public IEmissorService EmissorService { get; protected set; }
        public ITefService TefService { get; protected set; }

        /// <summary>
        /// Read only in Load, as the fallback source of active currencies when they were not filled
        /// otherwise.
        /// </summary>
        private readonly MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<Otus.Modulo.PontoDeVendas.Aggregates.Moeda> _moedaRepositoryRead;

        private readonly ISessaoService _sessaoService;

        /// <summary>
        /// Looked up in the right selector on each read, with no cache. Its value follows whatever
        /// totalization panel is registered there at that moment.
        /// </summary>
        public PainelTotalizacaoBase PainelTotalizacao => SeletorDireito.Get<PainelTotalizacaoBase>();

        /// <summary>
        /// Written only by the NfceService offline event. Load reads it to skip the first
        /// currency-filling attempt while offline.
        /// </summary>
        public bool PdvEstadoOffline = false;

        /// <summary>
        /// Set by SetarComoUltimoModoFuncionamento. Together with _emissorServiceCarregado it makes
        /// the pre-document reload run once both conditions hold, whichever becomes true second.
        /// </summary>
        private bool _ultimoModoFuncionamento;

        /// <summary>
        /// Set when the emitter reports it has loaded, so SetarComoUltimoModoFuncionamento knows
        /// whether it can reload straight away.
        /// </summary>
        private bool _emissorServiceCarregado = false;

        protected ModoFuncionamentoBase(IEmissorService emissorService, IUnityContainer container, ISessaoService sessaoService)
        {
            _sessaoService = sessaoService;
            _moedaRepositoryRead = container.Resolve<IRepositoryRead<Otus.Modulo.PontoDeVendas.Aggregates.Moeda>>();

            EmissorService = emissorService;

            // When nfceService is null, no offline subscription is made and PdvEstadoOffline stays
            // false.
            var nfceService = EmissorService.To<NfceService>();
            nfceService?.WhenPdvOfflineEventEvent.Subscribe(
                x =>
                {
                    PdvEstadoOffline = x;
                    // Raises a change for Descricao rather than for the field, so bindings on
                    // Descricao re-read it after the offline state changes.
                    RaisePropertyChanged(() => Descricao);
                });

            EmissorService.WhenEmissorCarregadoEvent.Subscribe(
                x =>
                {
                    // Order trace: if SetarComoUltimoModoFuncionamento ran first, the flag is true
                    // here and the reload runs now. If this event comes first, nothing is reloaded
                    // yet, and the later SetarComoUltimoModoFuncionamento call does the reload
                    // instead. A second emission while the flag is true reloads again.
                    _emissorServiceCarregado = true;
                    if (_ultimoModoFuncionamento)
                    {
                        ExecutarRecarregarPreDocumentoFiscal();
                    }
                });

            TefService = container.Resolve<ITefService>();

            PainelTitulo = container.Resolve<IPainelTitulo>();
            PainelMensagem = container.Resolve<IPainelMensagem>();

            // The two selectors come from two separate Resolve calls. Each later panel receives
            // the selector or selectors it works with through a ParameterOverride.
            SeletorEsquerdo = container.Resolve<Seletor<IPainel>>();
            SeletorDireito = container.Resolve<Seletor<IPainel>>();

            // The title and message panels are added to both sides, so either selector can show
            // them.
            SeletorEsquerdo.Adicionar(PainelTitulo);
            SeletorEsquerdo.Adicionar(PainelMensagem);

            SeletorDireito.Adicionar(PainelTitulo);
            SeletorDireito.Adicionar(PainelMensagem);

            // Chooses the branch-specific panels by the RamoAtividade of the company in the
            // selected session profile. Any value not listed falls to default, which gets only
            // PainelEsquerdoComercio on the left.
            switch (container.Resolve<ISessaoService>().Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo)
            {
                case MelriRa.Infrastructure.Crosscutting.Enum.RamoDeAtividade.Posto:

                    // Unity matches ParameterOverride by constructor parameter name. The strings
                    // "emissorService", "seletorDireito", "seletorEsquerdo" and
                    // DescricaoParametroSeletor must therefore equal the parameter names of each
                    // panel's constructor, or the override is not applied.
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelEsquerdoPosto>(
                        new ParameterOverride("emissorService", emissorService),
                        new ParameterOverride("seletorDireito", SeletorDireito),
                        new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));

                    SeletorDireito.Adicionar(container.Resolve<PainelQuebraContinuidadeEncerrante>(
                        new ParameterOverride("seletor", SeletorDireito)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelEsquerdoBicos>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelEsquerdoTanques>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
                    SeletorDireito.Adicionar(container.Resolve<PainelPreset>(new ParameterOverride("seletor", SeletorDireito)));

                    SeletorDireito.Adicionar(container.Resolve<PainelAfericaoManual>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo), new ParameterOverride("seletorDireito", SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelRegistroAbastecimentoDocumentoFiscalManual>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo), new ParameterOverride("seletorDireito", SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelBuscaConsumidorObservacaoPosto>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletor", SeletorDireito)));

                    // Selection happens after all Posto left panels are added, so any of them
                    // implementing IPainelEsquerdo is registered at that point.
                    SeletorEsquerdo.Selecionar<IPainelEsquerdo>();
                    break;


                case MelriRa.Infrastructure.Crosscutting.Enum.RamoDeAtividade.Restaurante:

                    // The Restaurante and PontosDeVendas branches register the same panels in the
                    // same order. A change to one of them needs the same change in the other to
                    // keep both modes alike.
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelLancamentoCodigoPontoDeVenda>(new ParameterOverride(DescricaoParametroSeletor, SeletorEsquerdo)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelMesasContasAbertasPontoDeVenda>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                        new ParameterOverride("seletorDireito", SeletorDireito), new ParameterOverride("emissorService", emissorService)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelCardapioPontoDeVenda>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                        new ParameterOverride("seletorDireito", SeletorDireito)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelCardapioAdicionaisPontoVenda>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                        new ParameterOverride("seletorDireito", SeletorDireito)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelComponentesPontoVenda>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                        new ParameterOverride("seletorDireito", SeletorDireito)));

                    SeletorDireito.Adicionar(container.Resolve<PainelImportarMesaConta>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelChamarSenha>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelImportacaoParcialMesaConta>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelAdicionarMesaContaCreditoCliente>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

                    // Runs each time the right selector changes panel. Each Get is done at event
                    // time, so left panels added later in the constructor can also be found. The
                    // ?. skips any type that is not registered, and each panel found is told to
                    // enable itself against the right selector.
                    SeletorDireito.PainelChanged += (a, b) =>
                    {
                        SeletorEsquerdo.Get<PainelCardapioBase>()?.Habilitar<PainelDocumentoFiscal>(SeletorDireito);
                        SeletorEsquerdo.Get<PainelMenuRapidoBase>()?.Habilitar<PainelDocumentoFiscal>(SeletorDireito);
                        SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>()?.Habilitar<PainelTotalizacaoBase>(SeletorDireito);
                        SeletorEsquerdo.Get<PainelMesasContasAbertas>()?.Habilitar<PainelDocumentoFiscal>(SeletorDireito);
                    };

                    // This selection happens before PainelEsquerdoTotalizacao is added, so that
                    // panel is not yet in the left selector when the card panel is selected.
                    SeletorEsquerdo.Selecionar<PainelCardapioBase>();
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelEsquerdoTotalizacao>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelConferencia>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelEstornarMesaContaCredito>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorDireito", SeletorDireito)));
                    break;


                case MelriRa.Infrastructure.Crosscutting.Enum.RamoDeAtividade.Farmacia:

                    // The Farmacia branch adds its three panels to the right side only, plus the
                    // commerce left panel.
                    SeletorDireito.Adicionar(container.Resolve<PainelPbm>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelConsultaAutorizacaoPbm>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelBuscaFarmaciaPopular>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelEsquerdoComercio>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorEsquerdo.Selecionar<IPainelEsquerdo>();
                    break;

                case MelriRa.Infrastructure.Crosscutting.Enum.RamoDeAtividade.PontosDeVendas:

                    SeletorEsquerdo.Adicionar(container.Resolve<PainelLancamentoCodigoPontoDeVenda>(new ParameterOverride(DescricaoParametroSeletor, SeletorEsquerdo)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelMesasContasAbertasPontoDeVenda>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                        new ParameterOverride("seletorDireito", SeletorDireito), new ParameterOverride("emissorService", emissorService)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelCardapioPontoDeVenda>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                        new ParameterOverride("seletorDireito", SeletorDireito)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelCardapioAdicionaisPontoVenda>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                        new ParameterOverride("seletorDireito", SeletorDireito)));
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelComponentesPontoVenda>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                        new ParameterOverride("seletorDireito", SeletorDireito)));

                    SeletorDireito.Adicionar(container.Resolve<PainelImportarMesaConta>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelChamarSenha>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelImportacaoParcialMesaConta>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelAdicionarMesaContaCreditoCliente>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

                    SeletorDireito.PainelChanged += (a, b) =>
                    {
                        SeletorEsquerdo.Get<PainelCardapioBase>()?.Habilitar<PainelDocumentoFiscal>(SeletorDireito);
                        SeletorEsquerdo.Get<PainelMenuRapidoBase>()?.Habilitar<PainelDocumentoFiscal>(SeletorDireito);
                        SeletorEsquerdo.Get<PainelEsquerdoTotalizacao>()?.Habilitar<PainelTotalizacaoBase>(SeletorDireito);
                        SeletorEsquerdo.Get<PainelMesasContasAbertas>()?.Habilitar<PainelDocumentoFiscal>(SeletorDireito);
                    };

                    SeletorEsquerdo.Selecionar<PainelCardapioBase>();
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelEsquerdoTotalizacao>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelConferencia>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelEstornarMesaContaCredito>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorDireito", SeletorDireito)));
                    break;
                default:
                    SeletorEsquerdo.Adicionar(container.Resolve<PainelEsquerdoComercio>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorEsquerdo.Selecionar<IPainelEsquerdo>();
                    break;
            }

            // From here on, panels are added for every branch of activity, after the
            // branch-specific ones.
            SeletorDireito.Adicionar(container.Resolve<PainelBuscalPedidoIfood>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTicket>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorEsquerdo.Adicionar(container.Resolve<PainelAtalho>(new ParameterOverride("seletorEsquerdo", SeletorEsquerdo), new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaConsumidor>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelParcelamento>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelCheque>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelCartaoConvenio>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelMoeda>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelBuscaConsumidorCheque>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaRedePos>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaAdministradoraCartao>(
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaCarteiraDigital>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelBuscaCarteiraDigitalShipay>(new ParameterOverride("seletorDireito", SeletorDireito),
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));

            SeletorDireito.Adicionar(container.Resolve<PainelBuscaMeioPagamentoTerminalPos>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorDireito", SeletorDireito),
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTaxas>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTaxasCarteiraDigital>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelConvenio>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaValePresente>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelAberturaTurno>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelFechamentoTurno>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo), new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelReimpressaoFechamentoTurno>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelSincronizarRejeitadas>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelGestaoAbastecimento>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelImpressaoResumoFechamentoTurno>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelResumoNfceTurno>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRelatorioEncerrantesPorPeriodo>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorDireito", SeletorDireito)));

            // A second Posto check: PainelObservacaoPosto is registered after the common panels
            // and before PainelObservacao, while the other Posto panels were added in the switch.
            if (sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.RamoDeAtividade.Posto)
            {
                SeletorDireito.Adicionar(container.Resolve<PainelObservacaoPosto>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            }

            SeletorDireito.Adicionar(container.Resolve<PainelObservacao>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelSuprimento>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelSangria>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelBuscaProdutoServico>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelCatalogoGrupo>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelCatalogoProdutoServico>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaVendedor>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelIndicaConsumidor>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaConsumidorRecebimento>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRecebimento>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaRecebimento>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaPreVenda>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelPesquisarPreVenda>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container
                .Resolve<PainelPesquisarMesasContas>(new ParameterOverride("emissorService", emissorService), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaDocumentoAuxiliarVenda>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelEstoque>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            // Gets both selectors and the emitter. It is the panel that F1,
            // ExecutarRecarregarPreDocumentoFiscal and the PainelChanged handler look up on the
            // right side.
            SeletorDireito.Adicionar(container.Resolve<PainelDocumentoFiscal>(
                new ParameterOverride("emissorService", emissorService),
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo),
                new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTabelaPreco>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaVendaPausada>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoPorEspecie>(new ParameterOverride("emissorService", emissorService), new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelSincronizar>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            // Resolved with no overrides, so it receives no selector.
            SeletorEsquerdo.Adicionar(container.Resolve<PainelEsquerdoQrCode>());
            SeletorDireito.Adicionar(container.Resolve<PainelHabilitarShipay>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelPromocaoScanntechMeioPagamento>(new ParameterOverride("seletorDireito", SeletorDireito)));

            // The quick-menu panels are added last on the left. SeletorEsquerdoFechar checks for
            // PainelMenuRapidoPontoDeVenda in the history, and Load calls it directly.
            SeletorEsquerdo.Adicionar(container.Resolve<PainelMenuRapidoPontoDeVenda>(
                           new ParameterOverride("seletorDireito", SeletorDireito),
                           new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorEsquerdo.Adicionar(container.Resolve<PainelMenuRapidoAdicionaisPontoVenda>(
                new ParameterOverride("seletorDireito", SeletorDireito),
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorEsquerdo.Adicionar(container.Resolve<PainelMenuRapidoComponentesPontoVenda>(
                new ParameterOverride("seletorDireito", SeletorDireito),
                new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));


            // DevExpress DelegateCommand takes PodeVoltar as its can-execute check, so Esc and
            // Ctrl+W are enabled only while their selector reports it can go back.
            EscCommand = new DelegateCommand(Fechar, SeletorDireito.PodeVoltar);
            CtrlWCommand = new DelegateCommand(SeletorEsquerdoFechar, SeletorEsquerdo.PodeVoltar);
            // F1 shows the shortcut panel on the left, then returns focus to the document panel's
            // Informacao when that panel is registered.
            F1Command = new DelegateCommand(() =>
            {
                SeletorEsquerdo.SelecionarEx<PainelAtalho>();
                SeletorDireito.Get<PainelDocumentoFiscal>()?.Informacao.ControlarFoco();
            });
        }

        /// <summary>
        /// Bound to Esc; closes only the right-hand panel.
        /// </summary>
        private void Fechar()
        {
            SeletorDireito.Fechar();
        }

        /// <summary>
        /// Bound to Ctrl+W. After closing the current left panel, the history decides what stays.
        /// If a card panel is in it, that panel is selected again. Otherwise, if no quick-menu
        /// panel is in it, everything is closed. If a quick-menu panel is present without a card
        /// panel, nothing more is done after the single close.
        /// </summary>
        private void SeletorEsquerdoFechar()
        {
            SeletorEsquerdo.Fechar();
            if (SeletorEsquerdo.Historico.Any(x => x.Is<PainelCardapioPontoDeVenda>()))
            {
                SeletorEsquerdo.Selecionar<PainelCardapioPontoDeVenda>();
            }
            else if (!SeletorEsquerdo.Historico.Any(x => x.Is<PainelMenuRapidoPontoDeVenda>()))
            {
                SeletorEsquerdo.FecharTudo();
            }
        }

        /// <summary>
        /// Wraps the action in a CustomDelegateCommand with a KeyGestureControl for keyCustom and
        /// replaces any shortcut set before.
        /// </summary>
        public void SetarAtalho(KeyCustom keyCustom, Action action)
        {
            AtalhoCommand = new CustomDelegateCommand(new KeyGestureControl(keyCustom), action);
        }

        /// <summary>
        /// Panels load first, then this mode is handed to TefService and the left panels, then the
        /// right-hand document panels subscribe their events. Currencies are filled last. Virtual
        /// so a subclass can extend it, usually by calling this base.
        /// </summary>
        public virtual void Load()
        {
            SeletorEsquerdo.Painel.Load();
            SeletorDireito.Painel.Load();
            TefService.SetarModoFuncionamento(this);

            // Every left panel implementing IPainelEsquerdo receives this mode. The quick-menu and
            // card panels below are then set explicitly by type.
            SeletorEsquerdo.Painel.ToDo<IPainelEsquerdo>(painel => painel.SetarModoFuncionamento(this));

            SeletorEsquerdo.Get<PainelMenuRapidoPontoDeVenda>().SetarModoFuncionamento(this);
            SeletorEsquerdo.Get<PainelMenuRapidoAdicionaisPontoVenda>().SetarModoFuncionamento(this);
            // Only the card panel uses ?., since it is registered just in the Restaurante and
            // PontosDeVendas branches.
            SeletorEsquerdo.Get<PainelCardapioPontoDeVenda>()?.SetarModoFuncionamento(this);
            // Paired with UnLoad, which calls DesassinarEventos on the same kind of panel.
            SeletorDireito.Painel.ToDo<IPainelDocumentoFiscal>(painel => painel.AssinarEventos());

            var preencheu = false;

            // While offline, the first attempt is skipped and preencheu stays false, so the
            // repository fallback below runs.
            if (!PdvEstadoOffline)
            {
                // This first attempt is outside the try block, so an exception thrown here leaves
                // Load.
                preencheu = DadosSistema.PreencherMoedas();
            }
            try
            {
                // A successful first fill ends Load here. The return inside try still exits the
                // method.
                if (preencheu) return;

                // Fallback: reads the active Moeda entities and maps each to a MoedaDto, turning
                // Id into a string. Any exception here is caught and ignored, so Load still
                // completes, without currencies.
                DadosSistema.PreencherMoedas(_moedaRepositoryRead.Find(EntitySpecification<Otus.Modulo.PontoDeVendas.Aggregates.Moeda>.Ativo())
                    .Select(x => new MoedaDto { Ativo = x.Ativo, Descricao = x.Descricao, Id = x.Id.ToString(), Cotacao = x.Cotacao, DataInclusao = x.DataInclusao, Versao = x.Versao }).ToList());
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reverses the event subscriptions made in Load, for the right panel that is current when
        /// this runs.
        /// </summary>
        public void UnLoad()
        {
            SeletorDireito.Painel.ToDo<IPainelDocumentoFiscal>(painel => painel.DesassinarEventos());
        }

        /// <summary>
        /// Marks this mode as the last one used. The reload runs at once only if the emitter has
        /// already reported it loaded; otherwise the emitter event does it later.
        /// </summary>
        public void SetarComoUltimoModoFuncionamento()
        {
            _ultimoModoFuncionamento = true;

            if (_emissorServiceCarregado)
            {
                ExecutarRecarregarPreDocumentoFiscal();
            }
        }

        /// <summary>
        /// Calls RecarregarPreDocumentoFiscal on PainelDocumentoFiscal, which the constructor
        /// always registers in the right selector.
        /// </summary>
        private void ExecutarRecarregarPreDocumentoFiscal()
        {
            SeletorDireito.Get<PainelDocumentoFiscal>().RecarregarPreDocumentoFiscal();
        }
        /// <summary>
        /// Shared parameter name for the many panels whose constructors take a single selector.
        /// </summary>
        protected const string DescricaoParametroSeletor = "seletor";
    }
}
