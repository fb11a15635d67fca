/*
 * Consumer search panel of the point of sale. Enter takes the selected consumer, refreshes its
 * data or warns that it could not, and shows segmentation and overdue warnings. An overdue
 * consumer may also need a permission. The consumer then goes to the fiscal document panel and the
 * search panels are left. Closing instead clears the indicated consumer. A flag fed by the NFC-e
 * emitter's offline stream decides whether the refresh runs, ObrigatorioIndicarConsumidor can
 * block leaving without a choice, and F3 opens the consumer indication panel.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces.Logs.Trace;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaConsumidor : PainelBuscaBase<PainelBuscaConsumidor, ConsumidorLocal, InformacaoBuscaConsumidor>, IAtalhos, IPainelBusca, IPainelBuscaConsumidorService<ConsumidorLocal>, IItemMenuRibbon, IMenuRibbon
    {
        /// <summary>
        /// Stays false unless the emitter is an NfceService, whose offline notifications overwrite
        /// it as they arrive.
        /// </summary>
        public bool PdvEstadoOffline;
        public PainelBuscaConsumidor()
        {
        }

        public PainelBuscaConsumidor(IEmissorService emissorService, MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, ISessaoService sessaoService, IPessoaRepositoryRead pessoaRepositoryRead, Seletor<IPainel> seletor)
            : base(seletor)
        {
            var emiNfce = emissorService.To<NfceService>();
            // The null-conditional skips the subscription when the emitter is another service
            // type.
            emiNfce?.WhenPdvOfflineEventEvent.Subscribe(x => PdvEstadoOffline = x);
            Service = service;
            SessaoService = sessaoService;
            PessoaRepositoryRead = pessoaRepositoryRead;
            F3Command = new DelegateCommand(AbrirIndicaConsumidor, PodeAbrirIndicaConsumidor);
            Lista.SetarCabecalho(Cabecalho<CabecalhoConsumidor>.Criar());
        }

        public MelriRa.Infrastructure.Crosscutting.Interfaces.IWService Service { get; protected set; }
        public ISessaoService SessaoService { get; protected set; }
        public IPessoaRepositoryRead PessoaRepositoryRead { get; protected set; }
        public override string Titulo
        {
            get { return "Buscar consumidor"; }
        }

        public override void EnterMethod()
        {
            if (!Lista.PossuiItemSelecionado) return;

            // Online, the selected consumer's data is refreshed; offline, only a warning is shown
            // and the flow continues with the data already loaded.
            if (!PdvEstadoOffline)
            {
                Lista.ItemSelecionado.AtualizarClienteDto();
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma(
                "Atenção! Não foi possível atualizar saldo do cliente. Verifique a conexão com o servidor!", true);
            }

            // The segmentation alert needs all three conditions: a segmentation exists, it is not
            // the null-object variant, and its alert flag is set.
            if (Lista.ItemSelecionado.Pessoa.Segmentacao.IsNotNull()
                && Lista.ItemSelecionado.Pessoa.Segmentacao.IsNot<SegmentacaoDtoNull>()
                && Lista.ItemSelecionado.Pessoa.Segmentacao.AlertarOperadorAoIndicarNaMovimentacao)
            {
                DialogoFactory.MostrarDialogoConfirma($"Você está indicando uma pessoa que possui segmentação:\n{Lista.ItemSelecionado.Pessoa.Segmentacao.SegmentacaoToText}", false, HorizontalAlignment.Left);
            }
            
            if (Lista.ItemSelecionado.PossuiValorEmAtraso)
            {
                // When the overdue alert setting is on, any answer but OK cancels; when it is off,
                // the dialog is skipped and the permission check follows directly.
                if (ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor && DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(Lista.ItemSelecionado.AvisoValorEmAtraso, "Situação 1. Verifique!") != MessageBoxResult.OK) return;
                // A null authorization means the permission was refused, so no consumer is
                // indicated; otherwise the authorization is attached to the pre-document when one
                // exists.
                AutorizacaoDto autorizado = SessaoService.VerificarPermissao<PontoDeVenda, PermitirVenderParaInadimplente>();
                if (autorizado == null) return;
                Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizado);
            }
            
            Seletor.Get<PainelDocumentoFiscal>().IndicarConsumidor(Lista.ItemSelecionado);
            Seletor.VoltarEnquanto<IPainelBusca>();
        }

        public override void FecharMethod()
        {
            // Closing without a selection removes any consumer already indicated on the fiscal
            // document.
            Seletor.Get<PainelDocumentoFiscal>().IndicarConsumidor(null);
            base.FecharMethod();
        }

        protected override void Limpar()
        {
            // Clearing also drops the mandatory-indication lock, so back navigation is allowed
            // again.
            ObrigatorioIndicarConsumidor = false;
            base.Limpar();
        }

        public bool ObrigatorioIndicarConsumidor { get; set; }

        public override bool PodeVoltar()
        {
            // While a consumer is mandatory, back navigation is refused.
            return !ObrigatorioIndicarConsumidor;
        }

        private void AbrirIndicaConsumidor()
        {
            Seletor.Selecionar<PainelIndicaConsumidor>();
        }
        private bool PodeAbrirIndicaConsumidor()
        {
            return true;
        }

        public ICommand F3Command { get; protected set; }

        /// <summary>
        /// Clears the search criteria on unload, before the base unload runs.
        /// </summary>
        public override void UnLoad()
        {
            Informacao.Limpar();
            base.UnLoad();
        }
        /// <summary>
        /// Both lists are built anew on every read.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon => new List<ItemMenuAtalho>
        {
            new ItemMenuAtalho("F3", "Indicar consumidor", F3Command)
        };
        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
            "[ Enter ] Selecionar o consumidor"
        };

        public KeyGestureCustom Key => new KeyGestureControl(System.Windows.Input.Key.F3);

        public string ToolTip => "Buscar consumidor cadastrado";
    }
}
