/*
 * Drives the payment and totals panel for a manual invoice sale. Before any payment type is
 * offered, the operator must confirm an invoice number and issue date. The default number is the
 * number already on the pre-document, or the next number from the server sequence when that is 0.
 * A number that already exists on the server triggers a new prompt. The accepted number and date
 * are stored on the pre-document and added as a promotional message. Finalization builds three
 * management reports on a background task and passes them to the manual-note emission. A
 * continuation on the UI context then completes the sale, or offers a retry or a cancel.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using MelriRa.Application.Main.Dto.DTOs.SaidasDto;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.MesaComanda;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTotalizacaoNotaManual : PainelTotalizacaoEmissorBase
    {
        /// <summary>
        /// Gives the online check and the remote calls to the manual-note module service.
        /// </summary>
        private readonly IWService _service;

        public PainelTotalizacaoNotaManual() { }

        public PainelTotalizacaoNotaManual(NotaManualService notaManualService, ITefService tefService, 
            ISessaoService sessaoService, IEventPublisher eventPublisher, Seletor<IPainel> seletor,
            IImpressoraNaoFiscalService impressoraNaoFiscalService, Seletor<IPainel> seletorEsquerdo, 
            IFarmaciaService farmaciaService, IWService service, IConfiguracaoClientService configuracaoClientService,
            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, IMobileService mobileService)
            : base(tefService, notaManualService, sessaoService, eventPublisher, seletor, impressoraNaoFiscalService, seletorEsquerdo, farmaciaService, 
                  configuracaoClientService, valorSangriaRepositoryWrite, valorSangriaRepositoryRead, mobileService)
        {
            _service = service;

            // Card shortcut: moves the list position to the card entry, then adds a card payment
            // item. It is enabled only while PodePagarCartao allows it.
            TCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoPagamento.CARTAO);
                AdicionarItem(TipoPagamento.CARTAO);
            }, PodePagarCartao);

            VCommand = new DelegateCommand(() =>
            {
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == (int)TipoPagamento.VALE);
                AdicionarItem(TipoPagamento.VALE);
            }, PodePagar);
        }

        /// <summary>
        /// Payment types are loaded only after an invoice number is confirmed. If the prompt fails
        /// or is cancelled, Seletor.Voltar leaves this panel.
        /// </summary>
        protected override void AdicionarEspeciesPagamento()
        {
            if (InformarNumeroNotaFiscal())
            {
                RecuperarFoco();
                base.AdicionarEspeciesPagamento();

                // A voucher item is added only when its type is visible. Restaurants and hotels
                // get the wrapper that also drives the left selector.
                if (DadosSistema.IsRestauranteOuHotel && EspecieVisivel(TipoPagamento.VALE))
                {
                    Lista.Adicionar(ItemPagamentoRestaurante<ValeRestauranteViewModel, ValeViewModel>.Criar().ComSeletorEsquerdo(SeletorEsquerdo));
                }
                else if (EspecieVisivel(TipoPagamento.VALE))
                {
                    Lista.Adicionar(ValeViewModel.Criar());
                }

                HabilitarPainel();
            }
            else
            {
                Seletor.Voltar();
            }
        }

        /// <summary>
        /// Returns true once the number and date are set on the pre-document. Returns false when
        /// offline, when the default number cannot be fetched, or when the dialog is cancelled.
        /// </summary>
        protected virtual bool InformarNumeroNotaFiscal()
        {
            if (!_service.OnlineMsg())
            {
                return false;
            }

            string padraoNumero;
            string numeroNotaManual;

            try
            {
                // When the pre-document has no number yet (0), the server supplies the next one in
                // sequence. Otherwise the existing number is offered again.
                padraoNumero = (Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.Numero == 0
                    ? _service.Canal<INotaManualModuleService, long>(service => service.ProximoNumeroNotaManual()).ToStringOrEmpty()
                    : Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.Numero.ToStringOrEmpty());
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
                return false;
            }

            if (DialogoFactory.MostrarDialogoEntradaDataString(out DateTime dataEmissaoNotaManual, DateTime.MinValue, "Data emissão da nota fiscal", 
                "Informe o número da nota fiscal", out numeroNotaManual, padraoNumero) != MessageBoxResult.OK)
            {
                // The default is stored even on cancel. The next attempt then sees a non-zero
                // number and offers it again, without asking the server for a new one.
                Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarNumero(padraoNumero.ToInt());
                return false;
            }

            int numeroInteiro = numeroNotaManual.ToInt();

            // Text that converts to 0 is replaced by the default. For example, with a default of
            // "1520", an entry that converts to 0 becomes 1520 after the warning.
            if (numeroInteiro == 0)
            {
                DialogoFactory.MostrarDialogoConfirma("O número digitado é inválido. Será utilizado o número da sequência!", false);
                numeroInteiro = padraoNumero.ToInt();
            }

            // Each duplicate restarts the whole prompt recursively. The loop ends only with a free
            // number or a cancel.
            if (_service.Canal<INotaManualModuleService, bool>(x => x.Existe(numeroInteiro)))
            {
                DialogoFactory.MostrarDialogoConfirma("O número da nota fiscal já existe!", false);
                return InformarNumeroNotaFiscal();
            }

            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarNumero(numeroInteiro);
            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarDataEmissaoNotaManual(dataEmissaoNotaManual);
            // Runs only after the number is final, so the message always carries the stored
            // number.
            AdicionarMensagemPromocional(numeroInteiro);

            return true;
        }

        protected virtual void AdicionarMensagemPromocional(int numeroNotaManual)
        {
            AdicionarMensagemPromocional(NotaManualMensagemPromocional.Criar().ComNumero(numeroNotaManual));
        }

        /// <summary>
        /// This is async void, so callers cannot await it. Task failures are handled only through
        /// the continuation below.
        /// </summary>
        protected override async void FinalizarDocumentoFiscal()
        {
            LoaderProcessoService.MostrarLoader("Finalizando documento fiscal");
            // Pumps the dispatcher so the loader appears before the background work starts.
            DispatcherHelper.UpdateLayoutAndDoEvents();

            var tarefa = Task.Factory.StartNew(() =>
            {
                var cupomGerencialParcelamento = RelatoriosEmissor.RetornarRelatorioGerencialParcelamento(EmissorService.RetornarContadorCupomFiscal(), DateTime.Now,
                    EmissorService.RetornarContadorOrdemOperacao(), Consumidor, Parcelas.OfType<ParcelaPrazo>());
                var cupomGerencialContraVale = RelatoriosEmissor.RetornarRelatorioGerencialContraVale(EmissorService.RetornarContadorCupomFiscal(), ContraVale, EmissorService.Is<IEcfService>());

                // Only active product lines go into the serial-number report.
                var serialCapturados = Seletor.Get<PainelDocumentoFiscal>().Lista.Itens.OfType<ItemDocumentoFiscalProduto>().Where(x => x.Ativo);
                var cupomSeriaisProdutos = RelatoriosEmissor.RetornarRelatorioGerencialSeriaisVendidos(EmissorService.RetornarContadorCupomFiscal(), serialCapturados, EmissorService.Is<IEcfService>());

                // Payment items whose value is 0 or less are left out of the emission.
                EmissorService.To<NotaManualService>().EmitirCupomFiscal(this.Consumidor, Seletor.Get<PainelDocumentoFiscal>().Lista.Itens, this.AcrescimoDesconto,
                    this.MensagensPromocionais, Lista.Itens.Where(x => x.Valor > 0), cupomGerencialParcelamento, cupomGerencialContraVale, cupomSeriaisProdutos);
            });

            // The continuation runs on the captured UI synchronization context because it shows
            // dialogs and changes panels.
            await tarefa.ContinueWith(x =>
            {
                LoaderProcessoService.EsconderLoader();

                if (x.IsFaulted)
                {
                    var retornoMensagem = DialogoFactory.MostrarDialogoSimNao("Erro ao finalizar nota manual, Deseja tentar novamente?");

                    // Yes runs the whole method again, rebuilding all three reports. Any other
                    // answer cancels the sale.
                    if (retornoMensagem == MessageBoxResult.Yes)
                    {
                        FinalizarDocumentoFiscal();
                    }
                    else
                    {
                        Cancelar();
                    }

                    return;
                }

                TerminarFinalizacaoDocumentoFiscal();
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
