/*
 * Sets up the fiscal-coupon working mode of the point of sale. The constructor resolves the
 * right-hand panels from the Unity container, passing this mode's shared selectors and emitter
 * service by constructor-parameter name. It adds a set of panels that depends on the business type
 * of the company in the session's selected profile. It then re-publishes two panel events as its
 * own: state changes of PainelDocumentoFiscal and, in the Posto branch only, the manual-note flag
 * of PainelEsquerdoPosto. F12 switches to PainelMenuFiscal unless a fiscal document is open, and
 * the overridden properties give the title, colour, status text and default image.
 */
using System;
using System.Reactive.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ModoFuncionamentoCupomFiscal : ModoFuncionamentoBase
    {
        #region Fields

        /// <summary>
        /// Kept so Informacao can read the current user name from the session on each read.
        /// </summary>
        private readonly ISessaoService _sessaoService;
        #endregion

        #region Events

        /// <summary>
        /// Raised by OnEstadoCupomFiscalChangedEvent, which the constructor subscribes to the
        /// PainelDocumentoFiscal state stream; outside code reaches it through
        /// WhenEstadoCupomFiscalChangedEvent.
        /// </summary>
        private event EventHandler<IEstadoDocumentoFiscal> EstadoCupomFiscalChangedEvent;
        /// <summary>
        /// Raised from this class only after the Posto branch of the constructor has subscribed to
        /// PainelEsquerdoPosto.
        /// </summary>
        private event EventHandler<bool> HabilitouNotaManualEvent;

        #endregion

        #region Construtor

        public ModoFuncionamentoCupomFiscal(ISessaoService sessaoService, IEcfService ecfService, IUnityContainer container)
            : base(ecfService, container, sessaoService)
        {
            _sessaoService = sessaoService;

            // Each panel gets this mode's SeletorDireito through an override named by
            // DescricaoParametroSeletor, so all panels navigate within the same selector instance.
            SeletorDireito.Adicionar(container.Resolve<PainelAliquota>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelEspecie>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizadorNaoFiscal>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            // The extra overrides use literal parameter names, so renaming those constructor
            // parameters in the panel would stop them from matching.
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoCupomFiscal>(new ParameterOverrides { { "emissorService", EmissorService }, { "seletorDireito", SeletorDireito }, { "seletorEsquerdo", SeletorEsquerdo } }));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaCupomFiscal>(new ParameterOverrides { { "emissorService", EmissorService }, { DescricaoParametroSeletor, SeletorDireito } }));

            // Paineinéis por ramo de atividade.
            switch (sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo)
            {
                // The business type is read once, at construction, and the whole
                // session-to-company chain is dereferenced without null checks.
                case RamoDeAtividade.Farmacia:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscal>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelRelatorioGerencialFarmacia>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;

                // Posto is the only branch that wires the left selector; PainelEsquerdoPosto is
                // not added here, so it must already be in SeletorEsquerdo for Get to find it.
                case RamoDeAtividade.Posto:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscalPosto>(new ParameterOverrides { { "seletorEsquerdo", SeletorEsquerdo }, { "seletorDireito", SeletorDireito } }));
                    SeletorDireito.Adicionar(container.Resolve<PainelRelatorioGerencialPosto>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelEstoqueFisicoCombustivel>(new ParameterOverrides { { "emissorService", EmissorService }, { DescricaoParametroSeletor, SeletorDireito } }));
                    SeletorEsquerdo.Get<PainelEsquerdoPosto>().WhenHabilitouNotaManualEvent.Subscribe(OnHabilitouNotaManualEvent);
                    break;

                case RamoDeAtividade.Restaurante:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscalRestaurante>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelRelatorioGerencialRestaurante>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;

                // Padaria resolves the same two restaurant panels as Restaurante.
                case RamoDeAtividade.Padaria:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscalRestaurante>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelRelatorioGerencialRestaurante>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;

                // Any business type without its own case gets the generic fiscal menu and the
                // commerce report panel.
                default:
                    SeletorDireito.Adicionar(container.Resolve<PainelMenuFiscal>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    SeletorDireito.Adicionar(container.Resolve<PainelRelatorioGerencialComercio>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
                    break;
            }

            // These panels are added for every business type, after the branch-specific ones.
            SeletorDireito.Adicionar(container.Resolve<PainelMapaResumo>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelMenuAdministrativoCupomFiscal>(new ParameterOverrides { { "emissorService", EmissorService }, { "seletorEsquerdo", SeletorEsquerdo }, { "seletorDireito", SeletorDireito } }));
            SeletorDireito.Adicionar(container.Resolve<PainelLeituraMemoriaFiscal>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRegistroPafEcf>(new ParameterOverrides { { "emissorService", EmissorService }, { DescricaoParametroSeletor, SeletorDireito } }));
            SeletorDireito.Adicionar(container.Resolve<PainelArquivoAtoCotepe1704>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelEspelhoMemoriaFitaDetalhe>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelVendasIdentificadasPeloCpfCnpj>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRequisicoesExternasRegistradas>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelTransmissaoArquivosRequisitoXXVI>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelModuloRequisicoesExternas>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelAbrirJornada>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            // PainelDocumentoFiscal is not added in this constructor, so it is expected to be in
            // SeletorDireito already; each state it publishes is re-raised through
            // EstadoCupomFiscalChangedEvent.
            SeletorDireito.Get<PainelDocumentoFiscal>().WhenEstadoDocumentoFiscalChangedEvent.Subscribe(OnEstadoCupomFiscalChangedEvent);
            // Starts the mode on the document panel once all panels are in place.
            SeletorDireito.Selecionar<PainelDocumentoFiscal>();

            #region F12

            // CanExecute is false while the document panel's Estado is a DocumentoFiscalAberto, so
            // the fiscal menu cannot be opened while a document is open; in any other state, F12
            // selects PainelMenuFiscal.
            F12Command = new DelegateCommand(() => SeletorDireito.Selecionar<PainelMenuFiscal>(), () => !(SeletorDireito.Get<PainelDocumentoFiscal>().Estado is DocumentoFiscalAberto));

            #endregion
        }
        #endregion

        #region Propriedades Publicas

        public override string Descricao
        {
            get { return "CUPOM FISCAL"; }
        }

        public override ICor Cor
        {
            // A new Cor is built from the same hex string on every read.
            get { return new Cor("#056C99"); }
        }

        public override string Informacao
        {
            // Built on every read, so it shows the user name of the session at that moment.
            get { return string.Format("ATALHOS: F1   MENU FISCAL: F12   OPERADOR: {0}  ", _sessaoService.Sessao.NomeUsuario); }
        }

        public override string NomeImagemPadraoPontoDeVenda
        {
            get { return "imgCupomFiscal.png"; }
        }

        #endregion
        #region Eventos

        protected void OnEstadoCupomFiscalChangedEvent(IEstadoDocumentoFiscal estadoCupomFiscal)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave it null.
            EventHandler<IEstadoDocumentoFiscal> handler = EstadoCupomFiscalChangedEvent;
            if (handler != null) handler(this, estadoCupomFiscal);
        }

        public IObservable<IEstadoDocumentoFiscal> WhenEstadoCupomFiscalChangedEvent
        {
            get
            {
                // Each subscription adds its own handler to the private event and removes it when
                // disposed, so a subscriber sees only the states raised while it is subscribed;
                // Select drops the sender.
                return Observable.FromEventPattern<EventHandler<IEstadoDocumentoFiscal>, IEstadoDocumentoFiscal>(
                    h => EstadoCupomFiscalChangedEvent += h, h => EstadoCupomFiscalChangedEvent -= h)
                    .Select(x => x.EventArgs);
            }
        }


        protected virtual void OnHabilitouNotaManualEvent(bool e)
        {
            // Same local-copy pattern as OnEstadoCupomFiscalChangedEvent.
            var handler = HabilitouNotaManualEvent;
            if (handler != null) handler(this, e);
        }

        public IObservable<bool> WhenHabilitouNotaManualEvent
        {
            get
            {
                // Same pattern as WhenEstadoCupomFiscalChangedEvent, yielding the bool flag from
                // HabilitouNotaManualEvent.
                return Observable.FromEventPattern<EventHandler<bool>, bool>(
                    h => HabilitouNotaManualEvent += h, h => HabilitouNotaManualEvent -= h)
                    .Select(x => x.EventArgs);
            }
        }
        #endregion
    }
}
