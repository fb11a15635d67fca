/*
 * Sets up the NFC-e point-of-sale mode. The constructor registers panels through the overridable
 * AdicionarPaineis and subscribes to four emissor-service streams. Two fields work together to
 * decide when the contingency summary panel appears: _resumo holds a pending summary, and
 * _documentoFiscalAberto blocks it while a sale document is open. A summary is shown once, as soon
 * as no document is open, and then discarded. TipoEmissao, changed by a service event, drives the
 * description, information text, colour and image. Changing it raises change notifications and
 * refreshes the left panel.
 */
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows.Threading;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Notification;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class ModoFuncionamentoNfce : ModoFuncionamentoBase
    {
        #region Atributos Privados

        private readonly ISessaoService _sessaoService;
        /// <summary>
        /// The summary waiting to be shown. Null means there is nothing pending.
        /// </summary>
        private IEnumerable<ResumoNfceTransmitidaDto> _resumo;
        /// <summary>
        /// Set to true when a document opens. Set to false when the emissor is ready, unless the
        /// fiscal-document panel is still in an open or blocked state.
        /// </summary>
        private bool _documentoFiscalAberto;

        #endregion

        #region Atributos Propectos

        /// <summary>
        /// Protected so that derived modes can reach the NFC-e service directly.
        /// </summary>
        protected readonly INfceService _emissorService;

        #endregion

        #region Atributos Públicos

        /// <summary>
        /// Public and mutable, starting at 1. The display getters compare it against 1 and 9, and
        /// any other value takes the final else branch.
        /// </summary>
        public int TipoEmissao = 1;
        #endregion


        public ModoFuncionamentoNfce(ISessaoService sessaoService, INfceService emissorService,IUnityContainer container) :
            base(emissorService, container, sessaoService)
        {

            _sessaoService = sessaoService;
            _emissorService = emissorService;

            // AdicionarPaineis is virtual and is called from the constructor. An override
            // therefore runs before any derived constructor body has executed, but after the two
            // fields above have been assigned.
            AdicionarPaineis(sessaoService, container);

            
            // These two events are reached through the concrete NfceService type. Unlike the two
            // subscriptions below, no ObserveOn is applied to them.
            emissorService
                .To<NfceService>()
                .WhenAlterarTipoEmissaoNfceEvent
                .Subscribe(WhenAlterarTipoEmissaoNfceEvent);

            emissorService
                .To<NfceService>()
                .WhenExibirResumoNfceTransmitidaEvent
                .Subscribe(WhenExibirResumoNfceTransmitidaEvent);
            
            // The parameterless DispatcherSynchronizationContext binds to the dispatcher of the
            // thread running this constructor. Handlers are marshalled there, so the mode must be
            // built on the UI thread for panel changes to work.
            _emissorService
                .WhenDocumentoFiscalAbertoEvent
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(args =>
                {
                    // The flag is set before ExibirResumo is called, so the call does nothing and
                    // any pending summary waits for a later ready event.
                    _documentoFiscalAberto = true;
                    ExibirResumo();
                });

            _emissorService
                .WhenEmissorProntoEvent
                .ObserveOn(new DispatcherSynchronizationContext())
                .Subscribe(args =>
                {
                    var painelAtual = SeletorDireito.Get<PainelDocumentoFiscal>().Estado;

                    // While a document is still open or blocked, the ready event is ignored and
                    // the summary stays pending.
                    if (painelAtual is DocumentoFiscalAberto || painelAtual is DocumentoFiscalBloqueado)
                        return;

                    _documentoFiscalAberto = false;
                    ExibirResumo();
                });

        }

        protected virtual void AdicionarPaineis(ISessaoService sessaoService, IUnityContainer container)
        {
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaKit>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaTipoDeVale>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelTotalizacaoNfce>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride("seletorDireito", SeletorDireito), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaNotaFiscalConsumidorEletronica>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));
            SeletorDireito.Adicionar(container.Resolve<PainelBuscaNotaFiscalEletronica>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito), new ParameterOverride("seletorEsquerdo", SeletorEsquerdo)));

            SeletorDireito.Adicionar(container.Resolve<PainelMenuAdministrativo>(new ParameterOverride("emissorService", EmissorService),
                new ParameterOverride("seletorDireito", SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelInformacoesNfce>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRegistroAutorizacaoPagamentoPos>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));
            SeletorDireito.Adicionar(container.Resolve<PainelRegistroAutorizacaoPagamentoPix>(new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Adicionar(container.Resolve<PainelResumoNfceEmitidaEmContingencia>(
                new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            if (sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.RamoAtividade.Tipo == RamoDeAtividade.Posto)
                SeletorDireito.Adicionar(container.Resolve<PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual>(
                    new ParameterOverride(DescricaoParametroSeletor, SeletorDireito)));

            SeletorDireito.Selecionar<PainelDocumentoFiscal>();

        }

        /// <summary>
        /// Shows the summary only when no document is open and one is pending. It then clears
        /// _resumo so the summary appears once. For example, a summary that arrives mid-sale is
        /// stored, and the next accepted ready event shows and clears it.
        /// </summary>
        private void ExibirResumo()
        {
            if (!_documentoFiscalAberto && _resumo != null)
            {
                SeletorDireito.Get<PainelResumoNfceEmitidaEmContingencia>().SetarResumo(_resumo);
                SeletorDireito.Selecionar<PainelResumoNfceEmitidaEmContingencia>();
                _resumo = null;
            }
        }

        /// <summary>
        /// Stores the new type and then raises change for the four properties derived from it, so
        /// bindings re-read them. Finally it hands this mode to the left panel so it can update
        /// itself.
        /// </summary>
        private void WhenAlterarTipoEmissaoNfceEvent(int tipoEmissao)
        {
            TipoEmissao = tipoEmissao;
            RaisePropertyChanged(() => Descricao);
            RaisePropertyChanged(() => Informacao);
            RaisePropertyChanged(() => Cor);
            RaisePropertyChanged(() => NomeImagemPadraoPontoDeVenda);
            SeletorEsquerdo.Painel.ToDo<IPainelEsquerdo>(painel => painel.SetarModoFuncionamento(this));

        }

        private void WhenExibirResumoNfceTransmitidaEvent(IEnumerable<ResumoNfceTransmitidaDto> resumo)
        {
            // Replaces any summary still pending, so only the latest one is ever shown.
            _resumo = resumo;

            ExibirResumo();
        }

        #region Propriedades implementadas

        public override string Descricao
        {
            get
            {
                // The offline state takes precedence over TipoEmissao. The offline configuration
                // is loaded again on every read, and its own emission type is compared with 1.
                if (PdvEstadoOffline)
                    return ConfiguracaoOffline.Carregar().TipoEmissaoNotaFiscalConsumidorEletronicaOffline != 1
                        ? "NFC-E Contingência com servidor Off-line"
                        : "NFC-E com servidor Off-line";
                else
                    return TipoEmissao == 1
                        ? "NFC-E"
                        : "NFC-E Contingência";
            }
        }
        public override string Informacao
        {
            get
            {
                // Any value other than 1 adds the 24-hour transmission warning. The operator name
                // is read from the session each time.
                if (TipoEmissao != 1)
                    return string.Format("NFC-e's em contingência devem ser transmitidas em até 24 horas. ATALHOS: F1   OPERADOR: {0}  ", _sessaoService.Sessao.NomeUsuario);
                else
                    return string.Format("ATALHOS: F1   OPERADOR: {0}  ",  _sessaoService.Sessao.NomeUsuario);
            }
        }

        public override ICor Cor
        {
            get
            {
                // Three branches: 1, 9, and everything else. For example, TipoEmissao = 5 returns
                // the third colour.
                if (TipoEmissao == 1)
                    return new Cor("#008B8B");
                else if (TipoEmissao == 9)
                    return new Cor("#7A7389");
                else
                    return new Cor("#15abbf");
            }
        }
        public override string NomeImagemPadraoPontoDeVenda
        {
            get
            {
                // Uses the same 1 / 9 / other split as Cor. For example, 9 returns
                // "imgNFCeContingencia.png".
                if (TipoEmissao == 1)
                    return "imgNFCeNormal.png";
                else if (TipoEmissao == 9)
                    return "imgNFCeContingencia.png";
                else
                    return "imgNFCeServidorOffline.png";
            }
        }

        #endregion

        public override void Load()
        {
            // The service status is queried before base.Load runs.
            ConsultarStatus();
            base.Load();
        }

        /// <summary>
        /// Virtual so that derived modes can replace the status check that Load triggers.
        /// </summary>
        public virtual void ConsultarStatus()
        {
            _emissorService.To<NfceService>().ConsultarStatusServico();
        }
    }
}
