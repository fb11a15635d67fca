/*
 * Issues and cancels consumer electronic invoices (NFC-e), and NF-e for legal-entity customers,
 * from the point of sale, then prints, e-mails and adjusts the local cash totals for each result.
 * A status check runs on its own thread and sets _tipoEmissao from the server. If the server is
 * unreachable and offline mode is allowed, it switches to offline emission instead, then offers to
 * transmit documents emitted in contingency. Finalizing projects a pre-document into a
 * MovimentacaoDto and sends it through _service.Canal on a task. A continuation then handles the
 * result: printing DANFE, ticket, customer balances and boletos, or reporting errors. UltimaNfce
 * holds the last result and is shared by printing, cancellation and the key/series/number getters,
 * while _controleContingencia lets a failed call recover its result by polling. State changes
 * reach the UI through events exposed as Rx observables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.ServidoresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.CF;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.TiposEmissao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Tef.Model;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Messages.Providers;
using MongoDB.Bson;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.DTO;
using Otus.Infraestrutura.Models.DTO.PrevisaoVenda;
using Otus.Infraestrutura.Models.Fidelidade;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Projections;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using Otus.Modulo.PontoDeVendas.ViewModels.Util;
using Otus.Modulo.PontoDeVendas.Views;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting;
using MelriRa.Infrastructure.Crosscutting.Messages;
using System.IO;
using System.Threading.Tasks;
using HelperString = MelriRa.Infrastructure.Crosscutting.Helper.HelperString;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class NfceService :  EmissorNaoFiscalService, INfceService, IEmissorService
    {
        #region Propriedades

        /// <summary>
        /// Remote channel for every server module call; Canal&lt;TService&gt; runs an action and
        /// Canal&lt;TService, TResult&gt; returns the call's result.
        /// </summary>
        private readonly IWService _service = null;
        /// <summary>
        /// Printer used for every receipt, DANFE and report printed here; the same instance is also
        /// handed to the base class.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService = null;
        /// <summary>
        /// Last document returned by a transmission, offline emission or pending-document retry. It
        /// is written from background tasks and read by the continuations that print and e-mail it.
        /// Cancelar refuses a closed document while it is null. A successful cancellation or
        /// LimparUltimoDocumentoEmitido sets it back to null, and RetornarChaveAcesso,
        /// RetornarSerie and RetornarNumeroDocumento read from it.
        /// </summary>
        protected MovimentacaoDto UltimaNfce = null;
        /// <summary>
        /// Supplies Md5ArquivosAutenticados, which goes into every pre-document projection before
        /// transmission or offline emission.
        /// </summary>
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        private readonly INotificacao _notificacao;
        /// <summary>
        /// Holds the e-mail service created by the latest EnviarEmail call; that call's finally
        /// block disposes it.
        /// </summary>
        private IEnvioEmailService _serviceEmail;
        /// <summary>
        /// Integer code of the current emission type. Each status check first resets it to 0, then
        /// sets it to the server's answer or to the offline contingency code. A value of 2 selects
        /// the local offline configuration in AlterarTipoEmissao and makes FinalizarNfce throw. A
        /// value of 1 enables the internet check before transmission.
        /// </summary>
        private int _tipoEmissao;
        private readonly ISessaoService _sessaoService;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IEventPublisher _eventPublisher;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<Scanntech.PromocaoScanntech> _promocaoScanntechRepositoryRead;
        private readonly IRepositoryWrite<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao> _movimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryBaseWrite<PreDocumentoFiscal> _preDocumentoFiscalRepositoryWrite;
        /// <summary>
        ///     Email de destino do último email enviado
        /// </summary>
        private string _emailDestinatario;
        /// <summary>
        /// Store for the local cash amount; AdicionarValorSangria adds each document's cash
        /// payments to it and RemoverValorDinheiroSangria subtracts them on cancellation.
        /// </summary>
        protected readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
        protected readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;
        /// <summary>
        /// Fresh ObjectId generated for each transmission and sent as the dto's
        /// ControleContingencia. If the server call throws, FinalizarNfce polls the server with
        /// this id to see whether the document was authorized anyway.
        /// </summary>
        private ObjectId _controleContingencia;
        private readonly IFarmaciaService _farmaciaService;
        private readonly IBoletoProxyService _boletoProxyService;
        /// <summary>
        /// Set to true only by the offline fallback of the status check. While true, CancelarVenda
        /// skips the server situation check and goes straight to recording the cancellation.
        /// </summary>
        public bool PdvEstadoOffline = false;

        // events
        private event EventHandler<int> AlterarTipoEmissaoNfceEvent;
        /// <summary>
        /// Raised through OnTransmitiuDocumentos with the server's summary after contingency or
        /// rejected documents are resent.
        /// </summary>
        private event EventHandler<IEnumerable<ResumoNfceTransmitidaDto>> ExibirResumoNfceTransmitidaEvent;
        /// <summary>
        /// Carries true when the status check entered offline mode and false after any other
        /// outcome.
        /// </summary>
        private event EventHandler<bool> PdvOfflineEvent;
        /// <summary>
        /// Raised with true when a failed transmission is abandoned in offline mode, so the sale's
        /// finalization can be undone.
        /// </summary>
        private event EventHandler<bool> CancelarFinalizacaoEvent;
        #endregion

        #region Construtor

        /// <summary>
        /// Stores every dependency for later use; the printer, channel, payment, person repository
        /// and TEF services also go to the base emitter, which uses them for the shared non-fiscal
        /// flow.
        /// </summary>
        public NfceService(IImpressoraNaoFiscalService impressoraNaoFiscalService,
            IWService service,
            IArquivoAuxiliarService arquivoAuxiliarService,
            INotificacao notificacao,
            ISessaoService sessaoService,
            IRepositoryRead<Pessoa> pessoaRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IEventPublisher eventPublisher,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryRead<Scanntech.PromocaoScanntech> promocaoScanntechRepositoryRead,
            IRepositoryWrite<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao> movimentacaoRepositoryWrite,
            IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
            IShipayService shipayService,
            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
            IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
            IFarmaciaService farmaciaService,
            ITefService tefService,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IBoletoProxyService boletoProxyService) : base(impressoraNaoFiscalService, service, shipayService, pessoaRepositoryRead, tefService)
        {
            this._service = service;
            this._arquivoAuxiliarService = arquivoAuxiliarService;
            this._notificacao = notificacao;
            this._sessaoService = sessaoService;
            this._pessoaRepositoryRead = pessoaRepositoryRead;
            this._produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            this._eventPublisher = eventPublisher;
            this._operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            this._promocaoScanntechRepositoryRead = promocaoScanntechRepositoryRead;
            this._movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            this._preDocumentoFiscalRepositoryWrite = preDocumentoFiscalRepositoryWrite;
            this._impressoraNaoFiscalService = impressoraNaoFiscalService;
            this._valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
            this._valorSangriaRepositoryRead = valorSangriaRepositoryRead;
            this._farmaciaService = farmaciaService;
            this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            this._boletoProxyService = boletoProxyService;
        }
        #endregion

        #region Emissor
        /// <summary>
        /// Casts the stored code to TipoEmissao; the value is 0 while a status check is running or
        /// after one failed without entering offline mode.
        /// </summary>
        public TipoEmissao ObterTipoEmissao()
        {
            return (TipoEmissao)_tipoEmissao;
        }

        /// <summary>
        /// Only starts a status check; it returns at once because the check runs on a separate
        /// thread and reports back through events.
        /// </summary>
        public override void InicializarEmissor()
        {
            this.ConsultarStatusServico();
        }

        /// <summary>
        /// Signals that a fiscal document is open; no server call is made here.
        /// </summary>
        public override void Abrir()
        {
            OnDocumentoFiscalAbertoEvent();
        }

        /// <summary>
        /// Asks whether pending fuelings should be invoiced before closing the shift. On Yes it
        /// runs voltarAction, emits a document for the fuelings and returns without calling
        /// verificarPendenciasAction. On any other answer only verificarPendenciasAction runs.
        /// </summary>
        public override void EmitirDocumentoFiscalAbastecimentosFechamentoTurno(Action voltarAction, Action verificarPendenciasAction,
            IAbastecimento[] abastecimentosPendentes)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Faturar os abastecimentos pendentes antes de efetuar o fechamento do turno?", false) == MessageBoxResult.Yes)
            {
                voltarAction?.Invoke();
                EmitirDocumentoFiscalAbastecimentos(abastecimentosPendentes);
                return;
            }

            verificarPendenciasAction?.Invoke();
        }

        /// <summary>
        /// Builds a single document from pending fuelings and pays its whole total in cash. After
        /// Efetivar it marks the fuelings as invoiced on the server and publishes a request to
        /// remove them from the pending list. The item loop accepts a null array through
        /// ToListEmptyWhenNull.
        /// </summary>
        public override void EmitirDocumentoFiscalAbastecimentos(params IAbastecimento[] abastecimentosPendentes)
        {
            // The pre-document's person is the company of the profile currently selected in the
            // session, loaded by its id.
            Pessoa pessoaUsuario = _pessoaRepositoryRead.GetById(ObjectId.Parse(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id));

            List<ItemDocumentoFiscal> itensDocumentoFiscal = new List<ItemDocumentoFiscal>();
            foreach (IAbastecimento abastecimento in (abastecimentosPendentes).ToListEmptyWhenNull())
            {
                // Each fueling's product is loaded by IdProduto and wrapped in a local product
                // before the factory builds a fuel item from it and the fueling.
                ProdutoServicoEmpresa produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(ProdutoServicoEmpresaSpecification.PorId(abastecimento.IdProduto));
                ItemDocumentoFiscalCombustivel itemDocumentoFiscal = ItemDocumentoFiscalFactory.Init().
                    ComProdutoServicoLocal(ProdutoServicoLocalFactory.Init().
                        ComProdutoServicoEmpresa(produtoServicoEmpresa).
                        Criar()).
                    ComAbastecimento(abastecimento).
                    Criar() as ItemDocumentoFiscalCombustivel;
                itensDocumentoFiscal.Add(itemDocumentoFiscal);
            }

            // The pre-document starts with an empty item list and receives the fuel items
            // afterwards through AdicionarItens, so totals are computed by the pre-document
            // itself.
            PreDocumentoFiscal preDocumentoFiscal = PreDocumentoFiscal.Criar(this._preDocumentoFiscalRepositoryWrite,
                this._movimentacaoRepositoryWrite, _operacaoFiscalRepositoryRead,
                _promocaoScanntechRepositoryRead,
                this, _sessaoService, new List<ItemDocumentoFiscal>(), pessoaUsuario);
            preDocumentoFiscal.AdicionarItens(itensDocumentoFiscal);

            // A single cash payment equal to the pre-document total is built. For example,
            // fuelings of 100.00 and 50.00 produce one 150.00 cash payment at index 0, with no
            // change owed.
            var dinheiroViewModel = ViewModels.ItensPagamentos.DinheiroViewModel.Criar();
            dinheiroViewModel.SomarValor(preDocumentoFiscal.Total);

            preDocumentoFiscal.SetarPagamentos(0, dinheiroViewModel);
            preDocumentoFiscal.SetarObservacao(string.Empty);
            // Efetivar receives Tipo, which is always NFC-e for this service.
            preDocumentoFiscal.Efetivar(Tipo);
            // The fuelings are marked as invoiced only after Efetivar returns, so an exception
            // while effecting the document leaves them pending on the server.
            this._service.Canal<IPostoCombustivelModuleService>(x =>
                x.AtualizarStatusAbastecimentosEmitidoNotaFiscal(abastecimentosPendentes.Select(a => a.Id), 0L));
            this._eventPublisher.Publish(new RemoverAbastecimentosRequest(abastecimentosPendentes));
        }

        /// <summary>
        /// Emits a document for a financial item whose single item is priced at the received
        /// amount. The payment is represented by a digital wallet, POS terminal or card payment,
        /// depending on the flags. Afterwards it prints and clears the management reports and
        /// signals the emitter as ready.
        /// </summary>
        public override void EmitirDocumentoFiscalItemFinanceiro(decimal valor, bool finalizadoEmCarteiraDigital, bool finalizadoEmCarteiraDigitalTef,
                bool finalizadoEmTerminalPos,
                InformacaoTransacaoCarteiraDigital informacaoTransacaoCarteiraDigital, InformacaoTransacaoTef informacaoTransacaoTef, PagamentoTransacaoDto pagamentoTransacao)
        {
            var pessoaUsuario = _pessoaRepositoryRead.GetById(ObjectId.Parse(_sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id));

            //Cfop + Aliquota válida
            bool gerarDocumentoFiscalItemFinanceiro = pessoaUsuario?.Carteira?.EnderecoPrincipal?.As<EnderecoNacional>()?.Municipio?.Uf?.DeveGerarDadosPagamentoCarteiraDigitalObservacoesContribuinte() ?? false;
            
            // When the company's main national address, municipality or state is missing, or the
            // state check says no, the null-conditional chain yields false and nothing is emitted.
            if (!gerarDocumentoFiscalItemFinanceiro)
                return;

            var itensDocumentoFiscal = new List<ItemDocumentoFiscal>();
            // The product is looked up by a fixed id; when it is missing, the user is told to
            // contact support and nothing is emitted.
            var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(ProdutoServicoEmpresaSpecification.PorId("65326c7a660dbd460c135c7d"));

            if (produtoServicoEmpresa.IsNull())
            {
                DialogoFactory.MostrarDialogoConfirma("Cadastro do 'Item financeiro' não localizado. Entre em contato com o Suporte Técnico");
                return;
            }

            // The loaded product's internal code and description are overwritten before the item
            // is built, so the item carries these values rather than the stored ones.
            produtoServicoEmpresa.ProdutoServico.SetarCodigoInterno("CFOP5949");
            produtoServicoEmpresa.ProdutoServico.SetarDescricao("Pagamento de Prestação");

            // The generic item is converted to a product item and given a stock quantity of 1
            // created from the product's Estoque, so the price set below is also the item total.
            var itemDocumentoFiscalProduto = ItemDocumentoFiscalFactory.Init()
                .ComProdutoServicoLocal(ProdutoServicoLocalFactory.Init()
                    .ComProdutoServicoEmpresa(produtoServicoEmpresa)
                    .Criar())
                .Criar()
                .To<ItemDocumentoFiscalProduto>()
                .ComEstoque(produtoServicoEmpresa.To<ProdutoEmpresa>().Estoque.Criar<int>(1));

            // The first fiscal operation with CFOP 5949 is used. The item's operation is rebuilt
            // from its id and CFOP code with fixed flags: it counts in the note total, but
            // generates no commission, no PIS/COFINS credit and no stock or financial movement.
            var operacaoFiscal = _operacaoFiscalRepositoryRead
                .Find(OperacaoFiscalSpecification.PorCfop(5949))
                .FirstOrDefault();

            itemDocumentoFiscalProduto.ProdutoServicoLocal.SetarOperacaoFiscal(OperacaoFiscalFactory.Init()
                .SetarId(operacaoFiscal.Id)
                .SetarCodigoCFOP(operacaoFiscal.Cfop.Codigo)
                .SetarCompoeTotalNota(true)
                .SetarGeraComissao(false)
                .SetarGeraCreditoPisCofins(false)
                .SetarMovimentaEstoque(false)
                .SetarMovimentaFinanceiro(false)
                .Criar());

            // With quantity 1 the unit price is the amount received; for example, a payment of
            // 80.00 yields a single 80.00 item.
            itemDocumentoFiscalProduto.ComPrecoUnitario(valor);
            itensDocumentoFiscal.Add(itemDocumentoFiscalProduto);
            

            var preDocumentoFiscal = PreDocumentoFiscal.Criar(_preDocumentoFiscalRepositoryWrite, _movimentacaoRepositoryWrite, _operacaoFiscalRepositoryRead, _promocaoScanntechRepositoryRead, this, _sessaoService, new List<ItemDocumentoFiscal>(), pessoaUsuario);
            preDocumentoFiscal.AdicionarItens(itensDocumentoFiscal);
            
            // A digital wallet payment wins whenever either wallet flag is set, even if the POS
            // flag is also true. POS is used only when neither wallet flag is set, and a card
            // payment is used in every other case.
            if (finalizadoEmCarteiraDigital || finalizadoEmCarteiraDigitalTef)
            {
                var pagamento = Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos.CarteiraDigitalViewModel
                    .Criar()
                    .ComEmissorService(this);

                // The transaction's value is overwritten with the document amount before it is
                // attached, so the payment always matches the item total.
                informacaoTransacaoCarteiraDigital.SetarValor(valor);
                pagamento.AdicionarCartaoResposta(informacaoTransacaoCarteiraDigital);

                preDocumentoFiscal.SetarPagamentos(0, pagamento);
                
                // Only the wallet-through-TEF path clears the stored transaction information; a
                // plain wallet payment leaves it untouched.
                if(finalizadoEmCarteiraDigitalTef)
                    this.LimparInformacoesTransacao();
            }
            else if (finalizadoEmTerminalPos)
            {
                var pagamento = Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos.TerminalPosViewModel
                    .Criar()
                    .ComEmissorService(this);
                // The POS payment takes its data from pagamentoTransacao; neither
                // transaction-information argument is used on this path.
                pagamento.AdicionarPagamentoTransacao(pagamentoTransacao);
                preDocumentoFiscal.SetarPagamentos(0, pagamento);
            }
            else
            {
                var pagamento = Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos.CartaoViewModel
                    .Criar()
                    .ComEmissorService(this);

                // Card path: the TEF transaction value is set to the document amount before it
                // becomes the payment's response.
                informacaoTransacaoTef.SetarValor(valor);
                pagamento.AdicionarCartaoResposta(informacaoTransacaoTef);

                preDocumentoFiscal.SetarPagamentos(0, pagamento);
            }

            preDocumentoFiscal.SetarObservacao(string.Empty);
            // Marks the resulting movement as a financial-item movement before Efetivar, so the
            // pre-document records it as such.
            preDocumentoFiscal.SetarMovimentacaoItemFinanceiro(true);
            preDocumentoFiscal.Efetivar(Tipo);

            // Management reports are printed before they are cleared; reversing the two calls
            // would discard them unprinted.
            this.ImprimirRelatoriosGerenciaisFinalizacao();
            this.LimparRelatoriosGerenciais();
            this.VerificarEstado();
        }

        public virtual void ConsultarStatusServico()
        {
            // Runs the check on a new foreground thread so the caller never blocks on the network;
            // results arrive through events raised on the UI thread.
            new Thread(ConsultarStatusServicoInterno).Start();
        }

        /// <summary>
        /// Checks the server and decides how the PDV will emit. On success it applies the server's
        /// emission type and may start transmitting contingency documents. On an offline-style
        /// failure that configuration and permissions allow, it enters offline contingency.
        /// Otherwise it reports an error. The loader is hidden on every path.
        /// </summary>
        private void ConsultarStatusServicoInterno()
        {
            // The code is reset first, so ObterTipoEmissao reports 0 until this check decides a
            // new type.
            _tipoEmissao = 0;
            try
            {
                OnEmissorAvisoEvent("Verificando conexão com o servidor. Aguarde!");
                LoaderProcessoService.MostrarLoader("Verificando conexão com o servidor. Aguarde!");
                DispatcherHelper.DoEvents();
                // The boolean returned by this call is discarded; only an exception from it
                // changes the outcome, by sending control to the catch block before the type is
                // queried.
                _service.Canal<IPdvOfflineModuleService, bool>(service => service.VerificarAtivacaoPdvOffline());
                _tipoEmissao = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, int>(service => service.ConsultarStatusServicoTipoDeEmissaoSelecionado());

                // All state changes and events are marshalled to the UI thread. The order matters:
                // loaded, type changed, ready, fiscal journey open, then the contingency
                // transmission prompt, and finally the offline flag cleared.
                ThreadPrincipal.Executar(() =>
                {
                    PdvEstadoOffline = false;
                    OnEmissorCarregadoEvent();
                    OnAlterouTipoEmissao(_tipoEmissao);
                    OnEmissorProntoEvent();
                    OnAlterouEstadoJornadaFiscalEvent(true);

                    // Receives the freshly set type; the method itself returns at once for type 9
                    // and otherwise starts its own background thread.
                    TransmitirDocumentosEmitidosEmContingencia(_tipoEmissao);

                    OnPdvOffline(false);
                });

            }
            catch (Exception e)
            {
                // Offline mode requires four things: the exception message contains "Off-line",
                // the local offline configuration is valid, the local license includes the offline
                // PDV module, and the user may view the offline point of sale. Any other failure
                // is shown as an error and logged.
                var configuracaoOffline = ConfiguracaoOffline.Carregar();

                //Off-line liberado para PDV
                if (e.Message.Contains("Off-line") && configuracaoOffline.PdvOfflineValido && DadosSistema.HabilitacaoLocalContemModuloPdvOffline(false) &&
                    DadosSistema.VerificarPermissao<PontoDeVendaOffline, Visualizar>())
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        PdvEstadoOffline = true;
                        // The emission type becomes the offline contingency code, and the same
                        // loaded, type, ready and journey events follow as in the online case,
                        // ending with the offline flag set to true.
                        _tipoEmissao = new EmissaoContingenciaServidorOffline().Codigo;
                        OnEmissorCarregadoEvent();
                        OnAlterouTipoEmissao(_tipoEmissao);
                        OnEmissorProntoEvent();
                        OnAlterouEstadoJornadaFiscalEvent(true);
                        OnPdvOffline(true);
                    });
                }
                else
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        PdvEstadoOffline = false;

                        // The error event carries null, and the exception is both shown and
                        // logged; the emitter stays at type 0.
                        OnEmissorEmErroEvent(null);
                        HelperException.ShowLastException(e, "Falha ao consultar o serviço da NFC-e.", false, false);
                        LoggerFactory.CreateLog().LogError("Falha ao consultar o serviço da NFC-e.", e);

                        OnPdvOffline(false);
                    });
                }
            }
            finally
            {
                // Runs after every outcome, so the loader never stays visible after a failed
                // check.
                LoaderProcessoService.EsconderLoader();
                DispatcherHelper.DoEvents();
            }
        }

        /// <summary>
        /// Awaitable variant that runs the same check on a new thread. Failures inside the check
        /// are caught and turned into events by ConsultarStatusServicoInterno itself, so the
        /// returned task normally completes with true. Only an exception that escapes the check
        /// faults it.
        /// </summary>
        public Task ConsultarStatusServicoAsync()
        {
            var tcs = new TaskCompletionSource<bool>();

            new Thread(() =>
            {
                try
                {
                    this.ConsultarStatusServicoInterno();
                    tcs.SetResult(true);
                }
                catch(Exception ex)
                {
                    tcs.SetException(ex);
                }
            }).Start();

            return tcs.Task;
        }

        /// <summary>
        /// Resends documents emitted in contingency after a successful status check. It does
        /// nothing for type 9. On a background thread it asks how many are pending, stops at zero
        /// or when the user declines, and otherwise transmits them and publishes the server's
        /// summary. Because the early returns are inside try, the finally block still hides the
        /// loader and raises the ready event in every case.
        /// </summary>
        private void TransmitirDocumentosEmitidosEmContingencia(int tipoEmissao)
        {
            if (tipoEmissao == 9)
                return;

            new Thread(() =>
                {
                    try
                    {
                        int quantidadeDocumentosEmitidosEmContingencia = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, int>(service => service.QuantidadeDocumentosEmitidosEmContingencia());
                        if (quantidadeDocumentosEmitidosEmContingencia == 0)
                            return;
                        // The confirmation runs on the UI dispatcher because the dialog cannot be
                        // shown from this background thread. For example, 3 pending documents
                        // produce "3 notas fiscais emitidas em contingência serão transmitidas
                        // automaticamente. Deseja continuar?".
                        if (Application.Current.Dispatcher.Invoke(() => DialogoFactory.MostrarDialogoSimNao($"{quantidadeDocumentosEmitidosEmContingencia} notas fiscais emitidas em contingência serão transmitidas automaticamente. Deseja continuar?", false)) != MessageBoxResult.Yes)
                            return;

                        OnEmissorAvisoEvent("Aguarde! Transmitindo notas fiscais emitidas em contingência...");
                        LoaderProcessoService.MostrarLoader("Aguarde! Transmitindo notas fiscais emitidas em contingência...");
                        var resumo = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, IEnumerable<ResumoNfceTransmitidaDto>>(service => service.EfetivarDocumentosEmitidosEmContingencia());
                        // The summary event is raised on this background thread, not the UI
                        // thread, so subscribers must marshal any UI work themselves.
                        OnTransmitiuDocumentos(resumo);
                    }
                    catch (Exception ex)
                    {
                        // Errors are only shown in a dialog on the UI thread; nothing is logged or
                        // rethrown here.
                        Application.Current.Dispatcher.Invoke(() => DialogoFactory.MostrarDialogoConfirma(ex.Message, false));
                    }
                    finally
                    {
                        LoaderProcessoService.EsconderLoader();
                        OnEmissorProntoEvent();
                    }
                }) {IsBackground = true}
                .Start();
        }

        public bool VerificarExistenciaMovimentacaoAguardandoComAbastecimento(string idAbastecimento)
        {
            // Asks the server whether a pending NFC-e movement already includes this fueling id.
            return _service.Canal<INotaFiscalConsumidorEletronicaModuleService, bool>(service => service.VerificarExistenciaMovimentacaoAguardandoComAbastecimento(idAbastecimento));
        }

        /// <summary>
        /// Toggles the emission type. With code 2 the change is made locally: the offline
        /// configuration's own emission type flips from 1 to 9, or from any other value to 1, and a
        /// rebuilt configuration is saved copying every other stored setting unchanged. Otherwise
        /// the server toggles it. Errors are only shown, and a new status check always follows in
        /// finally so the UI receives the resulting type.
        /// </summary>
        public override void AlterarTipoEmissao()
        {
            try
            {
                if (_tipoEmissao == 2)
                {
                    var temporario = ConfiguracaoOffline.Carregar();
                    var tipoEmissaoNotaFiscalConsumidorEletronicaOffline = temporario.TipoEmissaoNotaFiscalConsumidorEletronicaOffline;
                    tipoEmissaoNotaFiscalConsumidorEletronicaOffline = tipoEmissaoNotaFiscalConsumidorEletronicaOffline == 1 ? 9 : 1;
                    ConfiguracaoOffline.Criar()
                        .ComSequencia(temporario.Sequencia)
                        .ComSerie(temporario.Serie)
                        .ComCSCCodigoSegurancaContribuinteNFCe(temporario.CSCCodigoSegurancaContribuinteNFCe)
                        .ComIdentificadorCSCNFCe(temporario.IdentificadorCSCNFCe)
                        .ComCertificadoDigitalNFeThumbPrint(temporario.CertificadoDigitalNFeThumbPrint)
                        .ComGerarNovosCodigosPagamentoNt2020006(temporario.GerarNovosCodigosPagamentoNt2020006)
                        .ComGerarQRVersao3Nt2025001(temporario.GerarQRVersao3Nt2025001)
                        .ComGerarCamposReferenteReformaTributariaConsumo(temporario.GerarCamposReferenteReformaTributariaConsumo)
                        .ComTransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente(temporario.TransmitirNotaFiscalConsumidorEletronicaOfflineEmContingenciaAutomaticamente)
                        .ComTipoEmissaoNotaFiscalConsumidorEletronicaOffline(tipoEmissaoNotaFiscalConsumidorEletronicaOffline)
                        .ComTipoAmbienteNotaFiscalConsumidorEletronicaOffline(temporario.TipoAmbienteNotaFiscalConsumidorEletronicaOffline)
                        .ComAccessKeyShipay(temporario.AccessKeyShipay)
                        .ComSecretKeyShipay(temporario.SecretKeyShipay)
                        .Salvar();
                }
                else
                    _service.Canal<INotaFiscalConsumidorEletronicaModuleService>(service => service.AlterarTipoEmissao());
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                ConsultarStatusServico();
            }
        }

        public void SetarUltimoCfeDto(CFeDto cFeDto)
        {

        }

        /// <summary>
        /// Retries a document left pending. Its id is sent to the server on a task, and the
        /// continuation turns any task failure into a message. A result with situation code 6 is
        /// treated as failure, using its last history observation as the error text. On success the
        /// cash payments are added to the local cash total and a confirmation is shown; the ready
        /// event is raised in every case.
        /// </summary>
        public virtual void TransmitirNfceEmSituacaoAguardando(MovimentacaoDto documentoFiscal)
        {
            OnEmissorAvisoEvent("Aguarde! Transmitindo...");
            Task.Run(() => UltimaNfce = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(service => service.EfetivarPreDocumentoComAtualizacao(documentoFiscal.Id)))
                .ContinueWith((task) =>
                {
                    try
                    {
                        if (HelperObject.IsNotNull(task.Exception))
                            throw new Exception(task.Exception.InnerException.Message);
                        if (UltimaNfce.Situacao.Codigo == 6)
                            throw new Exception(UltimaNfce.Historicos.LastOrDefault().Observacao);

                        AdicionarValorSangria();
                        DialogoFactory.MostrarDialogoConfirma("NFC-e transmitida com sucesso");

                    }
                    catch (Exception ex)
                    {
                        DialogoFactory.MostrarDialogoConfirma(ex.Message);
                    }
                    finally
                    {
                        OnEmissorProntoEvent();
                    }
                });
        }

        private void AdicionarValorSangria()
        {
            // Sums the payments whose species code is 1; for example, payments of 30.00 and 20.00
            // with code 1 plus 50.00 with another code add 50.00. A null payment list or a zero
            // sum changes nothing.
            var valorRecebidoDinheiro = UltimaNfce.ItensPagamentos?.Where(x => x.EspeciePagamento.Codigo == 1).Sum(x => x.Valor) ?? 0;
            if (valorRecebidoDinheiro > 0.00m)
                new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead).AlterarValor(valorRecebidoDinheiro, true);
        }

        /// <summary>
        /// Transmits a finalized sale. It projects the pre-document into a dto and hands it to
        /// EfetivarPreDocumentoFiscal. The continuation recovers, checks, prints, e-mails and
        /// updates the emission type, or restores the open document on failure.
        /// </summary>
        public virtual void FinalizarNfce(PreDocumentoFiscal preDocumentoFiscal, IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> itensPagamentos)
        {
            // With emission code 2 this throws ExceptionContingenciaOffline before anything is
            // projected or sent.
            if (_tipoEmissao == 2)
                throw new ExceptionContingenciaOffline();

            var preDocumentoDto = NfceProjections.ProjectedPreDocumentoAsMovimentacaoDto(preDocumentoFiscal, recebimento, itensPagamentos, _arquivoAuxiliarService.Md5ArquivosAutenticados);
            OnEmissorAvisoEvent("Aguarde! Transmitindo...");
            EfetivarPreDocumentoFiscal(preDocumentoFiscal, preDocumentoDto, (task) =>
            {
                try
                {
                    // A task exception is not final when a control id exists. The server is polled
                    // up to 11 times, for i from 0 to 10, one second apart, so about 11 seconds in
                    // total. Polling stops at the first dto that already carries compressed
                    // authorized XML, and that dto becomes the result. UltimaNfce was set to null
                    // when the task started, so it stays null only when every attempt failed. The
                    // sleeps block this continuation's thread, not the UI.
                    if (HelperObject.IsNotNull(task.Exception))
                    {
                        if (HelperObject.IsNotNull(_controleContingencia))
                        {
                            for (int i = 0; i <= 10; i++)
                            {
                                Thread.Sleep(1000);
                                var dto = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(service => service.ObterNfceControleContingencia(_controleContingencia.ToString()));
                                if (HelperObject.IsNotNull(dto) && !string.IsNullOrEmpty(dto.XmlTextoAutorizadoNfceCompactadoGZip))
                                {
                                    UltimaNfce = dto;
                                    break;
                                }
                            }
                            if (HelperObject.IsNull(UltimaNfce))
                                throw new Exception(task.Exception.InnerException.Message);
                        }
                        else
                            throw new Exception(task.Exception.InnerException.Message);
                    }

                    // A situation code of 6 is treated as failure. Before throwing, the server's
                    // number, id and version are copied into the pre-document so a later attempt
                    // refers to the same server record rather than creating another one.
                    if (UltimaNfce.Situacao.Codigo == 6)
                    {
                        preDocumentoFiscal.SetarNumero(this.UltimaNfce.Numero);
                        preDocumentoFiscal.SetarId(UltimaNfce.Id);
                        preDocumentoFiscal.SetarVersaoMovimentacao(UltimaNfce.Versao);
                        throw new Exception(UltimaNfce.Historicos.LastOrDefault().Observacao);
                    }

                    // Printing runs synchronously on the UI dispatcher; it may show the optional
                    // print confirmation first.
                    Application.Current.Dispatcher.Invoke(() => Imprimir(this.UltimaNfce));

                    // The e-mail is started without being awaited and only when the customer has a
                    // CPF/CNPJ and PDV e-mailing is enabled; its own errors surface as dialogs
                    // inside EnviarEmailNotaFiscalConsumidorEletronica.
                    if (!string.IsNullOrEmpty(UltimaNfce.Pessoa.CpfCnpj) && DadosSistema.ConfiguracaoDto.Saida.EnviarEmailPdv.Valor)
                        Task.Factory.StartNew(() => EnviarEmailNotaFiscalConsumidorEletronica(UltimaNfce));

                    if (DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressaoTicketTroca.Valor &&
                        DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o ticket de troca?") == MessageBoxResult.Yes)
                    {
                        ImprimirTicketTroca(UltimaNfce);
                    }

                    // Balance and cashback printing runs when either option is on, but is skipped
                    // for the consumer reserved by the system.
                    if (DadosSistema.ConfiguracaoDto.Saida.ImprimirSaldoDevedorAposVenda.Valor ||
                        DadosSistema.ConfiguracaoDto.Saida.ImprimirCashbackDisponivelAposVenda.Valor)
                    {
                        if (!UltimaNfce.Pessoa.ConsumidorReservadoSistema)
                            ImprimirValoresCliente(UltimaNfce);
                    }

                    ThreadPrincipal.Executar(() => ImpressaoBoletoService.Init().ComBoletoProxyService(_boletoProxyService).VerificarImpressaoBoletos(UltimaNfce));

                    OnEmissorTerminouDocumentoFiscalEvent(this.UltimaNfce.Numero);
                    // The type event follows the document actually issued: 9 when its contingency
                    // text contains "Sim", otherwise 1.
                    OnAlterouTipoEmissao(this.UltimaNfce.IsEmitidaEmContingenciaToText.Contains("Sim") ? 9 : 1);
                }
                catch (Exception ex)
                {
                    // Every failure first reopens the document. In offline mode the error is
                    // shown, a new status check starts and finalization is cancelled, and the
                    // method returns without raising the transmission-error event. Otherwise only
                    // that error event is raised.
                    OnDocumentoFiscalAbertoEvent();

                    //Se o mood pdv offline estiver ativo e for uma configuração válida das configurações offline.
                    if (ConfiguracaoOffline.Carregar().PdvOfflineValido && DadosSistema.HabilitacaoLocalContemModuloPdvOffline(false))
                    {
                        HelperException.ShowLastException(ex);
                        this.InicializarEmissor();
                        OnCancelarFinalizacao();
                        return;
                    }

                    OnErroAoTransmitirDocumentoFiscalEvent(ex.Message);
                }
            });
        }

        /// <summary>
        /// Emits the sale locally without the server and returns the domain movement. The steps
        /// are: project the pre-document, attach the accountants allowed to fetch the XML, build
        /// the sequence from the offline configuration, and morph into a movement. A number is
        /// assigned if it is missing, the document is emitted normally or in contingency, and the
        /// saved XML is reloaded so printing and e-mail work offline. Post-processing failures
        /// reopen the document and raise the error event, but the movement is still returned.
        /// </summary>
        public MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao RetornarMovimentacaoNfceOffline(PreDocumentoFiscal preDocumentoFiscal, IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> itensPagamentos)
        {
            var preDocumentoDto = NfceProjections.ProjectedPreDocumentoAsMovimentacaoDto(preDocumentoFiscal, recebimento, itensPagamentos, _arquivoAuxiliarService.Md5ArquivosAutenticados);
            OnEmissorAvisoEvent("Aguarde! Transmitindo...");
            // Active accountant registrations contribute both their accounting firm's CNPJ, when
            // known, and their own CPF/CNPJ. Duplicates are removed and the list is left unset
            // when there are no accountants.
            var listaPessoaContador = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Contador)).ToListEmptyWhenNull();
            if (listaPessoaContador.Any())
            {
                var list = new List<string>();
                list.AddRange(listaPessoaContador.Select(a => a.To<Fisica>().Contabilista?.CnpjContabilidade).Where(a => a.IsNotNull()));
                list.AddRange(listaPessoaContador.Select(a => a.CpfCnpj).Where(a => a.IsNotNull()));
                preDocumentoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = list.Distinct();
            }
            ConfiguracaoOffline configuracaoOffline = ConfiguracaoOffline.Carregar();
            SequenciaNFCe sequenciaNFCe = new SequenciaNFCe(configuracaoOffline.Sequencia, configuracaoOffline.Serie, DadosSistema.EmpresaLogada.Id.TryParseReferencia(),
                true, new TimeSpan(), default(ObjectId));
            
            var movimentacao = NotaFiscalConsumidorEletronicaProjection.MorfarNotaFiscalConsumidorEletronica(preDocumentoDto, DadosSistema.NomeUsuario, ConfiguracaoProjection.Morfar(DadosSistema.ConfiguracaoDto, DadosSistema.EmpresaLogada.Id), sequenciaNFCe);
            // When the projection left the number at 0, the stored sequence is advanced and saved
            // before use. For example, a stored sequence of 120 is saved as 121 and the document
            // gets 121, so the next offline emission continues from there.
            if(movimentacao.Numero == 0L)
            {
                var sequencia = configuracaoOffline.Sequencia;
                configuracaoOffline.ComSequencia(sequencia + 1).Salvar();
                movimentacao.SetarNumero(sequencia + 1);
            }
            // Offline type 1 emits normally; any other value emits in contingency.
            if (configuracaoOffline.TipoEmissaoNotaFiscalConsumidorEletronicaOffline == 1)
                NotaFiscalConsumidorEletronicaServiceOffline.EmitirNormalOffline(movimentacao.To<IDocumentoFiscalEletronico>(), DadosSistema.ObterProxy(), DadosSistema.NomeUsuario, configuracaoOffline);
            else
                NotaFiscalConsumidorEletronicaServiceOffline.EmitirEmContingenciaOffline(movimentacao.To<IDocumentoFiscalEletronico>(), DadosSistema.ObterProxy(), DadosSistema.NomeUsuario, configuracaoOffline);

            UltimaNfce = null;
            UltimaNfce = MovimentacaoProjection.ProjectedAsDto(movimentacao);

            // The processed XML is read back from the files generated for this access key and
            // stored compressed in the dto, so ObterNFe can decode it without calling the server.
            string xml = new GeradorArquivos(movimentacao.Empresa.CpfCnpj).ObterProcNfe(movimentacao.ObterChaveAcesso());
            UltimaNfce.XmlTextoAutorizadoNfceCompactadoGZip = xml.CodificarStringParaBase64CompactoGzip();
            // The post-processing matches FinalizarNfce but runs on the calling thread. A
            // situation code of 6 copies the number, id and version into the pre-document and then
            // throws. Printing goes through the dispatcher, while the ticket prompt and balance
            // report run directly here.
            try
            {
                if(UltimaNfce.Situacao.Codigo == 6)
                {
                    preDocumentoFiscal.SetarNumero(this.UltimaNfce.Numero);
                    preDocumentoFiscal.SetarId(UltimaNfce.Id);
                    preDocumentoFiscal.SetarVersaoMovimentacao(UltimaNfce.Versao);
                    throw new Exception(UltimaNfce.Historicos.LastOrDefault().Observacao);
                }

                Application.Current.Dispatcher.Invoke(() => Imprimir(UltimaNfce));

                if (!string.IsNullOrEmpty(UltimaNfce.Pessoa.CpfCnpj) && DadosSistema.ConfiguracaoDto.Saida.EnviarEmailPdv.Valor)
                    Task.Factory.StartNew(() => EnviarEmailNotaFiscalConsumidorEletronica(UltimaNfce));

                if (DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressaoTicketTroca.Valor &&DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o ticket de troca?") == MessageBoxResult.Yes)
                    ImprimirTicketTroca(UltimaNfce);

                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirSaldoDevedorAposVenda.Valor || DadosSistema.ConfiguracaoDto.Saida.ImprimirCashbackDisponivelAposVenda.Valor)
                    if (!UltimaNfce.Pessoa.ConsumidorReservadoSistema)
                        ImprimirValoresCliente(UltimaNfce);

                ThreadPrincipal.Executar(() => ImpressaoBoletoService.Init().ComBoletoProxyService(_boletoProxyService).VerificarImpressaoBoletos(UltimaNfce));
            }
            catch (Exception ex)
            {
                OnDocumentoFiscalAbertoEvent();
                OnErroAoTransmitirDocumentoFiscalEvent(ex.Message);
            }

            return movimentacao;
        }

        #region Métodos internos
        /// <summary>
        /// Chooses between NFC-e and NF-e, then starts the transmission task and passes it to the
        /// callback. A legal-entity customer gets an NF-e when asking is disabled or the user
        /// answers Yes, but only with a granted permission, whose entry is appended to the dto's
        /// authorizations. A denied permission makes finally throw "Abandonar" to the caller
        /// without transmitting anything.
        /// </summary>
        protected virtual void EfetivarPreDocumentoFiscal(PreDocumentoFiscal preDocumentoFiscal, MovimentacaoDto movimentacao, Action<Task> callbackEfetivarPreDocumentoFiscal)
        {
            var verificarInternet = DadosSistema.ConfiguracaoDto.Saida.VerificarInternetNFCe.Valor;
            var emitirNfe = false;
            bool abandonar = false;
            try
            {
                if (movimentacao.Pessoa.IsJuridica)
                {
                    if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarEmissaoNfePessoaJuridica.Valor ||
                        DialogoFactory.MostrarDialogoSimNao("Detectado indicação de pessoa jurídica. Deseja emitir NF-e?") == MessageBoxResult.Yes)
                    {
                        var autorizacao = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<PontoDeVenda, PermitirEmitirNotaFiscalEletronicaPeloPontoDeVenda>();
                        if (HelperObject.IsNull(autorizacao))
                        {
                            abandonar = true;
                            return;
                        }
                        var autorizacoes = new List<AutorizacaoDto>(movimentacao.Autorizacoes) { new AutorizacaoDto { NomeUsuario = DadosSistema.NomeUsuario, Data = DateTime.Now, Direito = autorizacao.Direito } };
                        movimentacao.Autorizacoes = autorizacoes;
                        emitirNfe = true;
                    }
                }

                // The internet check runs only for emission type 1 with VerificarInternetNFCe on.
                // Its exception goes to the catch block, which may offer switching to offline
                // contingency.
                if (_tipoEmissao == 1 && verificarInternet)
                {
                    ConexaoInternet.CheckForInternetConnection();
                }
            }
            catch (Exception ex)
            {
                // An exception before transmission is not rethrown: the user with permission may
                // switch the type, and the document is still transmitted by the finally block.
                if (DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAlterarTipoEmissaoPontoDeVenda>())
                {
                    if (DialogoFactory.MostrarDialogoSimNao($"{ex.Message}\nAlterar o tipo de emissão para Contingência Off-line?") == MessageBoxResult.Yes)
                        this.AlterarTipoEmissao();
                }
            }
            finally
            {
                // Throwing from finally is the only way the abandon flag stops the task from
                // starting, because the early return inside try still runs finally.
                if (abandonar)
                    throw new Exception("Abandonar");

                Task.Run(() =>
                {
                    // UltimaNfce is cleared and a new control id is generated and sent with the
                    // dto before the call, so the failure path can tell a recovered result from an
                    // earlier one.
                    UltimaNfce = null;
                    _controleContingencia = ObjectId.GenerateNewId();
                    movimentacao.ControleContingencia = _controleContingencia.ToString();

                    #region Alterar dados movimentação por optar por emitir NF-e
                    // When the model choice changed since the pre-document was last numbered, the
                    // server zeroes that numbering and returns the new version, so the document is
                    // not sent under a number taken for the other model.
                    if (preDocumentoFiscal.OptouPorEmitirNFe != emitirNfe && movimentacao.Numero > 0)
                    {
                        var movimentacaoTemp = _service.Canal<INotaFiscalEletronicaSaidaModuleService, MovimentacaoDto>(service =>
                            service.ZerarNumeracao(movimentacao.Id));
                        movimentacao.Numero = 0;
                        movimentacao.Versao = movimentacaoTemp.Versao;
                    }
                    #endregion

                    preDocumentoFiscal.OptouPorEmitirNFe = emitirNfe;
                    // Routing: a non-legal-entity customer goes to the NFC-e service, a legal
                    // entity with NF-e chosen goes to the NF-e service, and a legal entity that
                    // declined NF-e also goes to the NFC-e service.
                    if (!movimentacao.Pessoa.IsJuridica)
                        UltimaNfce = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(service => service.EfetivarPreDocumentoFiscal(movimentacao));
                    else if (emitirNfe)
                        UltimaNfce = _service.Canal<INotaFiscalEletronicaSaidaModuleService, MovimentacaoDto>(service => service.EfetivarNfe(movimentacao));
                    else
                        UltimaNfce = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(service => service.EfetivarPreDocumentoFiscal(movimentacao));
                }).ContinueWith(callbackEfetivarPreDocumentoFiscal);
            }
        }

        /// <summary>
        /// Prints a slip with the customer's outstanding balance and available cashback after a
        /// sale. Only the enabled values are fetched; disabled ones stay zero. Nothing prints when
        /// both are zero or less. Any bobbin size other than Mm56 uses the 79/80 mm layout, and
        /// errors are shown without being rethrown.
        /// </summary>
        private void ImprimirValoresCliente(MovimentacaoDto movimentacao)
        {
            try
            {
                var mostrarDevedor = DadosSistema.ConfiguracaoDto.Saida.ImprimirSaldoDevedorAposVenda.Valor;
                var mostrarCashback = DadosSistema.ConfiguracaoDto.Saida.ImprimirCashbackDisponivelAposVenda.Valor;

                var devedor = mostrarDevedor ? _service.Canal<IRecebimentoModuleService, decimal>(service => service.ObterSaldoDevedor(movimentacao.Pessoa.Id)) : decimal.Zero;
                // Cashback is the sum of all the customer's credit and debit cashback item values;
                // for example, items of 10.00 and -4.00 yield 6.00.
                var cashback = mostrarCashback ? _service.Canal<IPessoaModuleService, IEnumerable<ItemCreditoDebitoCashbackDto>>(service => service.ObterItensCreditoDebitoCashback(movimentacao.Pessoa.Id)).Sum(item => item.Valor) : decimal.Zero;

                if (devedor <= 0 && cashback <= 0)
                    return;

                IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Mm56
                    ? new RelatorioValoresCliente79Mm80Mm(movimentacao.Pessoa, devedor, cashback, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, mostrarDevedor, mostrarCashback)
                    : new RelatorioValoresCliente56Mm57Mm58Mm(movimentacao.Pessoa, devedor, cashback, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, mostrarDevedor, mostrarCashback);

                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Prints the exchange ticket for the document, choosing the 56/57/58 mm layout only for
        /// Mm56 bobbins; print errors are shown and swallowed.
        /// </summary>
        private void ImprimirTicketTroca(MovimentacaoDto movimentacao)
        {
            try
            {
                IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Mm56
                    ? new RelatorioTicketTroca79Mm80Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                    : new RelatorioTicketTroca56Mm57Mm58Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Reprints the DANFE only when the session grants the reprint permission, and always
        /// prints a single copy regardless of emission type.
        /// </summary>
        public void ReimprimirDanfe(MovimentacaoDto movimentacao)
        {
            if (_sessaoService.VerificarPermissao<PontoDeVenda, PermitirReimprimirDocumentoFiscal>() == null)
                return;

            Imprimir(ObterNFe(movimentacao), 1);
        }

        /// <summary>
        /// Prints the authorized document with a copy count taken from its emission type. Type 1
        /// prints 1 copy. Any other type prints 1 copy when the single-contingency-copy option is
        /// on, and 2 otherwise.
        /// </summary>
        public void Imprimir(MovimentacaoDto movimentacao)
        {
            var nfceProc = ObterNFe(movimentacao);
            int vias = nfceProc?.NFe.InfNFe.Ide.tpEmis == 1 ?
                1 :
                DadosSistema.ConfiguracaoDto.Saida.ImprimirViaUnicaDanfeNfceContingencia.Valor ?
                    1 :
                    2;

            Imprimir(nfceProc, vias);
        }

        /// <summary>
        /// Loads the authorized XML from the server when the dto lacks it. The base64 gzip text is
        /// decoded and deserialized into an NFeProc; the caller's dto object is not replaced.
        /// </summary>
        private NFeProc ObterNFe(MovimentacaoDto movimentacao)
        {
            if (HelperString.IsNullOrEmpty(movimentacao.XmlTextoAutorizadoNfceCompactadoGZip))
                movimentacao = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCompactadoGZip(movimentacao));

            return (NFeProc)movimentacao.XmlTextoAutorizadoNfceCompactadoGZip.DecodificarBase64CompactoGzipParaString().StringXmlToObject(typeof(NFeProc));
        }

        private void Imprimir(NFeProc nfeProc, int vias)
        {
            // Model "65" uses the NFC-e layouts; every other model goes to the NF-e layouts.
            if (nfeProc.NFe.InfNFe.Ide.mod.Equals("65"))
                ImprimirNfce(nfeProc, vias);
            else
                ImprimirNfe(nfeProc, vias);
        }

        /// <summary>
        /// Prints the NFC-e DANFE, optionally after a Yes/No prompt. Each copy gets a "Via"
        /// parameter with its zero-based index, so two copies print as 0 and 1. In A4 mode the
        /// method returns right after the first copy, so only one A4 copy is printed whatever vias
        /// says.
        /// </summary>
        protected void ImprimirNfce(NFeProc nfeProc, int vias)
        {
            if (DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressao.Valor &&
                DialogoFactory.MostrarDialogoSimNao("Deseja imprimir a NFC-e?") != MessageBoxResult.Yes)
                return;

            for (var i = 0; i < vias; i++)
            {
                var parametros = new Parametros
                {
                    ListaDeParametros = new List<IParametro>
                    {
                        new Parametro
                        {
                            Tipo = typeof(int),
                            Titulo = "Via",
                            Valor = i
                        }
                    },
                    Objeto = nfeProc
                };

                IRelatorio relatorio;
                if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                {
                    var relatorioDanfeNfceA4 = new RelatorioDanfeNfceA4(nfeProc, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce);
                    relatorioDanfeNfceA4.Parametros = parametros;
                    _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(relatorioDanfeNfceA4);
                    return;
                }

                var tamanhoBobina = DadosSistema.TamanhoBobina;
                if (tamanhoBobina == TamanhoBobina.Mm56)
                {
                    relatorio = new RelatorioDanfeNfce56Mm57Mm58Mm(nfeProc, DadosSistema.ImprimirDetalheVendaNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce, DadosSistema.ImprimirItemResumidoDanfeNfce, DadosSistema.RollPaper)
                    { Parametros = parametros };
                }
                else
                {
                    relatorio = new RelatorioDanfeNfce79Mm80Mm(nfeProc, DadosSistema.ImprimirDetalheVendaNfce, DadosSistema.ImprimirItemResumidoDanfeNfce, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce, DadosSistema.RollPaper)
                    { Parametros = parametros };
                }

                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
        }

        /// <summary>
        /// Prints the NF-e DANFE; every copy shares one parameter set whose "Via" is always 1. The
        /// layout is chosen by tpImp: 1 is portrait, 3 simplified, 6 simplified type 2, and
        /// anything else landscape. Only the type 2 layout receives these parameters.
        /// </summary>
        protected void ImprimirNfe(NFeProc nfeProc, int vias)
        {
            if (DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressao.Valor &&
                DialogoFactory.MostrarDialogoSimNao("Deseja imprimir a NF-e?") != MessageBoxResult.Yes)
                return;

            var parametrosVia = new List<IParametro>
            {
                new Parametro
                {
                    Tipo = typeof(int),
                    Titulo = "Via",
                    Valor = 1
                }
            };
            var parametros = new Parametros
            {
                ListaDeParametros = parametrosVia,
                Objeto = nfeProc
            };
            for (var i = 0; i < vias; i++)
            {
                IRelatorio relatorio;
                if (nfeProc.NFe.InfNFe.Ide.tpImp == 1)
                {
                    relatorio = new RelatorioDanfeRetrato()
                        .ComNfeProc(nfeProc)
                        .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                        .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                        .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                        .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                        .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                        .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                        .ComExibirAssinaturaDataRecebimentoTodasPaginase(DadosSistema.ConfiguracaoDto.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas.Valor)
                        .ComImprimirItemResumidoDanfeNfe(DadosSistema.ImprimirItemResumidoDanfeNfe)
                        .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                        .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                        .ComImprimirFcpItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                        .ComImprimirStItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                        .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                        .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                        .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                }
                else if (nfeProc.NFe.InfNFe.Ide.tpImp == 3)
                {
                    relatorio = new RelatorioDanfeSimplificado()
                        .ComNfeProc(nfeProc)
                        .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                        .ComMargemEsquerda(DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                        .ComMargemSuperior(DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior())
                        .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                }
                else if (nfeProc.NFe.InfNFe.Ide.tpImp == 6)
                {
                    relatorio = new RelatorioDanfeSimplificadoTipo2(nfeProc, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem)
                    { Parametros = parametros };
                }
                else
                {
                    relatorio = new RelatorioDanfePaisagem()
                        .ComNfeProc(nfeProc)
                        .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                        .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                        .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                        .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                        .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                        .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                        .ComImprimirItemResumidoDanfeNfe(DadosSistema.ImprimirItemResumidoDanfeNfe)
                        .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                        .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                        .ComImprimirFcpItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                        .ComImprimirStItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                        .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                        .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                        .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                }

                // Orientation setting 3 or 6 prints through the generic printer call. Any other
                // value uses the DANFE printer method, which needs the report cast to Relatorio.
                switch (DadosSistema.ConfiguracaoDto.Saida.OrientacaoDanfeNfePdv.Valor)
                {
                    case 3:
                        _impressoraNaoFiscalService.Imprimir(relatorio);
                        break;
                    case 6:
                        _impressoraNaoFiscalService.Imprimir(relatorio);
                        break;
                    default:
                        _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe((Relatorio)relatorio);
                        break;
                }
            }
        }

        /// <summary>
        /// Prints the NFC-e cancellation receipt as a single copy. It passes via 0, the
        /// cancellation protocol and the authorization date as parameters, and uses A4, 56/57/58 mm
        /// or 79/80 mm layouts under the same rules as the DANFE.
        /// </summary>
        public void ImprimirCancelamentoNfce(NFeProc nfeProc, string protocoloCancelamento, DateTime dataAutorizacao)
        {
            var parametros = new Parametros
            {
                ListaDeParametros = new List<IParametro>
                {
                    new Parametro
                    {
                        Tipo = typeof(int),
                        Titulo = "Via",
                        Valor = 0
                    },
                    new Parametro
                    {
                        Tipo = typeof(string),
                        Titulo = "ProtocoloCancelamento",
                        Valor = protocoloCancelamento
                    },
                    new Parametro
                    {
                        Tipo = typeof(DateTime),
                        Titulo = "DataAutorizacao",
                        Valor = dataAutorizacao
                    }
                },
                Objeto = nfeProc
            };

            IRelatorio relatorio;
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
            {
                var relatorioDanfeNfceCanceladoA4 = new RelatorioDanfeNfceCanceladoA4(nfeProc, DadosSistema.EmpresaLogada.Imagem);
                relatorioDanfeNfceCanceladoA4.Parametros = parametros;
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(relatorioDanfeNfceCanceladoA4);
                return;
            }

            if (DadosSistema.TamanhoBobina == TamanhoBobina.Mm56)
            {
                relatorio = new RelatorioDanfeNfceCancelado56Mm57Mm58Mm(nfeProc, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper)
                {
                    Parametros = parametros
                };
            }
            else
            {
                relatorio = new RelatorioDanfeNfceCancelado79Mm80Mm(nfeProc, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.RollPaper)
                {
                    Parametros = parametros
                };
            }

            _impressoraNaoFiscalService.Imprimir(relatorio);
        }

        /// <summary>
        /// Fetches the stored DFe for the document, then prints the NF-e cancellation receipt built
        /// from its cancellation event XML. A failed fetch, including the missing-XML case, only
        /// shows the exception.
        /// </summary>
        public void ImprimirCancelamentoNfe(NFeProc nfeProc, MovimentacaoDto dto)
        {
            ObterImpressaoDfe(dto)
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }
                    var procEventoNFe = ObterProcEventoNFe(task.Result.XmlEventoCancelamento);
                    _impressoraNaoFiscalService.Imprimir(ObterComprovanteCancelamento(nfeProc, procEventoNFe));
                });
        }

        /// <summary>
        /// Awaits the server's print data. A result without DFe text throws, so callers using
        /// ContinueWith see a faulted task.
        /// </summary>
        protected async Task<ImpressaoDFeDto> ObterImpressaoDfe(EntityBaseDto dto)
        {
            var impressaoDfe = await _service.Canal<IMovimentacaoSaidaModuleService, Task<ImpressaoDFeDto>>(service => service.ObterDanfeParaImpressaoAsync(dto.Id));
            if (string.IsNullOrEmpty(impressaoDfe.DFe))
                throw new Exception("XML da nota não encontrado na pasta DFe");
            return impressaoDfe;
        }

        protected ProcEventoNFe ObterProcEventoNFe(string xmlProcEventoNfe)
        {
            return ((ProcEventoNFe)xmlProcEventoNfe.StringXmlToObject(typeof(ProcEventoNFe))).To<ProcEventoNFe>();
        }

        /// <summary>
        /// tpImp 3 gets the simplified cancellation receipt with margins from the local client
        /// configuration; every other value gets the portrait receipt with the company's CPF/CNPJ,
        /// logo and DANFE margins.
        /// </summary>
        protected IRelatorio ObterComprovanteCancelamento(NFeProc nfeProc, ProcEventoNFe nfeProcEventoNfe)
        {
            var impressaoDfe = ImpressaoDfe.Criar().ComNFeProc(nfeProc).ComProcEventoNFe(nfeProcEventoNfe).Build();

            if (nfeProc.NFe.InfNFe.Ide.tpImp == 3)
            {
                return new RelatorioDanfeSimplificadoComprovanteCancelamento()
                    .ComImpressaoDfe(impressaoDfe)
                    .ComMargemEsquerda(DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                    .ComMargemSuperior(DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior());
            }

            return new RelatorioDanfeRetratoComprovanteCancelamento()
                .ComImpressaoDfe(impressaoDfe)
                .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                .ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                .ComMargemSuperior(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe);
        }

        /// <summary>
        /// Sends the authorized XML and a PDF DANFE to the customer. The file names are
        /// "&lt;key&gt;-procNFe.xml" and "DANFe" plus the number padded to eight digits, so 1234
        /// becomes "DANFe 00001234.pdf". Both go in year-month folders derived from the access key.
        /// The PDF is exported only if that file does not exist yet, while the XML is rewritten
        /// every time. Any error becomes a dialog and is not rethrown.
        /// </summary>
        public async Task EnviarEmailNotaFiscalConsumidorEletronica(MovimentacaoDto movimentacao)
        {
            try
            {
                var geradorArquivos = new GeradorArquivos(DadosSistema.EmpresaLogada.CpfCnpj);

                var nomeArquivoXml = $"{HelperString.ExtrairChaveDfe(movimentacao.ChaveAcesso)}-procNFe.xml";
                var nomeArquivoDanfe = $"DANFe {movimentacao.Numero:D8}.pdf";

                var caminhoArquivoXml = Path.Combine(geradorArquivos.ObterPastaImpressosXmlAnoMes(TipoDocumento.NFCe, geradorArquivos.ObterAnoMesPorChaveAcesso(HelperString.ExtrairChaveDfe(movimentacao.ChaveAcesso))), nomeArquivoXml);
                var caminhoArquivoDanfe = Path.Combine(geradorArquivos.ObterPastaImpressosPdfAnoMes(TipoDocumento.NFCe, geradorArquivos.ObterAnoMesPorChaveAcesso(HelperString.ExtrairChaveDfe(movimentacao.ChaveAcesso))), nomeArquivoDanfe);

                if (HelperString.IsNullOrEmpty(movimentacao.XmlTextoAutorizadoNfceCompactadoGZip))
                    movimentacao = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCompactadoGZip(movimentacao));

                var nfce = ObterNFe(movimentacao);

                IRelatorio danfe;
                
                // NFC-e movements use the NFC-e layouts (A4, 56 mm or 79/80 mm) with via 1. Other
                // types use the tpImp mapping of ImprimirNfe, but here the type 2 layout gets no
                // parameters.
                if (movimentacao.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica)
                {
                    var parametros = new Parametros
                    {
                        ListaDeParametros = new List<IParametro>
                            {
                                new Parametro()
                                {
                                    Tipo = typeof(int),
                                    Titulo = "Via",
                                    Valor = 1
                                }
                            },
                        Objeto = nfce
                    };
                    if (DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
                    {
                        var relatorioDanfeNfceA4 = new RelatorioDanfeNfceA4(nfce, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce);
                        relatorioDanfeNfceA4.Parametros = parametros;
                        danfe = relatorioDanfeNfceA4;
                    }
                    else
                        if (DadosSistema.TamanhoBobina == TamanhoBobina.Mm56)
                        {
                            danfe = new RelatorioDanfeNfce56Mm57Mm58Mm(nfce, DadosSistema.ImprimirDetalheVendaNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce, DadosSistema.ImprimirItemResumidoDanfeNfce, DadosSistema.RollPaper)
                            {
                                Parametros = parametros
                            };
                        }
                        else
                        {
                            danfe = new RelatorioDanfeNfce79Mm80Mm(nfce, DadosSistema.ImprimirDetalheVendaNfce, DadosSistema.ImprimirItemResumidoDanfeNfce, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem, DadosSistema.ImprimirDadosDoEncerranteItemDanfeNfce, DadosSistema.RollPaper)
                            {
                                Parametros = parametros
                            };
                        }
                }
                else
                        if (nfce.NFe.InfNFe.Ide.tpImp == 1)
                        {
                            danfe = new RelatorioDanfeRetrato()
                                .ComNfeProc(nfce)
                                .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                                .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                                .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                                .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                                .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                                .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                                .ComExibirAssinaturaDataRecebimentoTodasPaginase(DadosSistema.ConfiguracaoDto.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas.Valor)
                                .ComImprimirItemResumidoDanfeNfe(DadosSistema.ImprimirItemResumidoDanfeNfe)
                                .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                                .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                                .ComImprimirFcpItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                                .ComImprimirStItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                                .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                                .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                                .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                        }
                        else if (nfce.NFe.InfNFe.Ide.tpImp == 3)
                        {
                            danfe = new RelatorioDanfeSimplificado()
                                .ComNfeProc(nfce)
                                .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                                .ComMargemEsquerda(DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                                .ComMargemSuperior(DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior())
                                .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                        }
                        else if (nfce.NFe.InfNFe.Ide.tpImp == 6)
                        {
                            danfe = new RelatorioDanfeSimplificadoTipo2(nfce, DadosSistema.ImprimirDanfeResumidoNfce, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.EmpresaLogada.Imagem);
                        }
                        else
                        {
                            danfe = new RelatorioDanfePaisagem()
                                .ComNfeProc(nfce)
                                .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                                .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                                .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                                .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                                .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                                .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                                .ComImprimirItemResumidoDanfeNfe(DadosSistema.ImprimirItemResumidoDanfeNfe)
                                .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                                .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                                .ComImprimirFcpItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                                .ComImprimirStItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                                .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                                .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                                .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
                        }

                if (!File.Exists(caminhoArquivoDanfe))
                {

                    // The PDF is password-protected only when that option is on and the customer's
                    // processed CPF/CNPJ has at least six characters; the password is what
                    // CopiarTexto(6) returns for that value.
                    if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor &&
                        movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                    {
                        danfe.Processar().ExportToPdf(caminhoArquivoDanfe, new PdfExportOptions
                        {
                            PasswordSecurityOptions =
                            {
                                OpenPassword = movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6)
                            }
                        });
                    }
                    else
                    {
                        danfe.Processar().ExportToPdf(caminhoArquivoDanfe);
                    }
                }
                
                HelperXml.CriarArquivoXml(movimentacao.XmlTextoAutorizadoNfceCompactadoGZip.DecodificarBase64CompactoGzipParaString(), caminhoArquivoXml);

                List<AnexoEmail> anexos = new List<AnexoEmail>
                {
                    new AnexoEmail(caminhoArquivoDanfe, nomeArquivoDanfe),
                    new AnexoEmail(caminhoArquivoXml, nomeArquivoXml)
                };

                // The e-mail configuration is fetched from the server on each send, and its
                // template body is filled in place before sending.
                var configuracaoEmail = await _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailNfeAsync());
                
                ProcessarCorpoEmailDocumentoFiscalEletronico(configuracaoEmail, movimentacao);
                await EnviarEmail(configuracaoEmail, anexos, movimentacao);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }
        /// <summary>
        /// Replaces the template tags in the body in place. The number is padded to nine digits, so
        /// 1234 becomes "000001234". The date is the entry/exit date unless that is
        /// DateTime.MinValue, in which case the emission date is used.
        /// </summary>
        private void ProcessarCorpoEmailDocumentoFiscalEletronico(ConfiguracaoEmailDto configuracaoEmail, MovimentacaoDto dto)
        {
            configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo.Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.TagNome), dto.Pessoa.Nome)
                .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.TagNumero), dto.Numero.ToStringLeftZero(9))
                .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.TagEmissao), dto.DataHoraEntradaSaida == DateTime.MinValue ? dto.DataHoraEmissao.FormatarData(FormatoData.DdMmYyyy) : dto.DataHoraEntradaSaida.FormatarData(FormatoData.DdMmYyyy))
                .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.TagSerie), dto.Serie)
                .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.TagValor), dto.Total.FormatarCampoValor());
        }

        /// <summary>
        /// Sends the prepared message. It resolves the recipients, registers the configured factory
        /// as current and creates the sender from it. A notification reports the address chosen by
        /// ObterEnvioEmailService, which the user may have edited. Errors become dialogs, and the
        /// loader is hidden and the sender disposed in every case.
        /// </summary>
        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, IEnumerable<AnexoEmail> caminho, MovimentacaoDto movimentacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Enviando e-mail...");
                var emailDestinatario = RetornarEmailDestinatarios(movimentacao);

                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(caminho, configuracaoEmail, emailDestinatario));

                _serviceEmail = EmailServiceFactory.Create();
                await _serviceEmail.Enviar();
                ThreadPrincipal.Executar(() => { _notificacao.MostrarNotificacao($"E-mail enviado para {_emailDestinatario}"); });
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                _serviceEmail?.Dispose();
            }
        }
        /// <summary>
        /// Joins the main e-mail with ";" and each non-empty NF-e e-mail with "; ". For example,
        /// main a@x and NF-e b@y give "a@x;b@y; ". The result stays null when no address is filled.
        /// </summary>
        private static string RetornarEmailDestinatarios(MovimentacaoDto dto)
        {
            string emailDestinatario = null;
            if (!string.IsNullOrEmpty(dto.Pessoa.EmailPrincipal.Endereco))
            {
                emailDestinatario += dto.Pessoa.EmailPrincipal.Endereco;
                emailDestinatario += ";";
            }
            foreach (var itemEnderecosEletronicos in dto.Pessoa.EmailsNfe.Where(x => !string.IsNullOrEmpty(x.Endereco)))
            {
                emailDestinatario += itemEnderecosEletronicos.Endereco;
                emailDestinatario += "; ";
            }
            return emailDestinatario;
        }
        /// <summary>
        /// Builds the SMTP sender and records the final recipient. A missing template throws. When
        /// sending is not automatic or no recipient is known, a dialog lets the user edit the
        /// message; cancelling, or leaving the recipient empty, throws to stop the send. The sender
        /// address gets a blind copy only when EnviarCopiaRemetente is set.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(IEnumerable<AnexoEmail> anexos, ConfiguracaoEmailDto configuracaoEmail, string emailDestinatario)
        {
            if (HelperObject.Is<EmailModeloDtoNull>(configuracaoEmail.ModeloEmail))
                throw new Exception("Verifique as configurações de modelo de e-mail!");

            string emailCopiaOculta = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            Email objEmail = new Email()
                .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                .ComEmailDestinatario(emailDestinatario)
                .ComAnexos(new Lista<AnexoEmail>(anexos));

            if (!configuracaoEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, objEmail, new EnviarEmail(), false, false, false) != MessageBoxResult.OK)
                    throw new Exception("O e-mail não será enviado.");
                if (objEmail.EmailDestinatario.IsNullOrEmpty())
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
            }

            EnvioEmailServiceFactory envioEmailService = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(objEmail.Assunto)
                .SetarEmailCopiaOculta(emailCopiaOculta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetenteParaResposta(objEmail.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatarios(objEmail.EmailDestinatario, objEmail.EmailDestinatario)
                .SetarMensagem(objEmail.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null attachment entries are skipped; each remaining file is attached by path with
            // its display name.
            foreach (var item in objEmail.Anexos.Itens.Where(x => x.IsNotNull()))
                envioEmailService.AdicionarAnexo(item.CaminhoArquivo, item.NomeArquivo);

            _emailDestinatario = objEmail.EmailDestinatario;
            return envioEmailService;
        }

        #endregion

        #endregion

        #region Métodos NfceService
        /// <summary>
        /// An open document is cancelled locally by raising the cancelled event with a null id,
        /// with no server call. A closed document needs UltimaNfce; without it the user is told to
        /// cancel through the open-NFC-e option.
        /// </summary>
        public override void Cancelar(IEstadoDocumentoFiscal estadoDocumentoFiscal, Autorizacao autorizacao)
        {
            if (!HelperObject.Is<DocumentoFiscalFechado>(estadoDocumentoFiscal))
            {
                OnDocumentoFiscalCanceladoEvent(null);
                return;
            }

            if (UltimaNfce == null)
            {
                throw new Exception("Faça o cancelamento através da opção 'F9 - Abrir NFC-e'");
            }

            CancelarVenda(UltimaNfce, autorizacao);
        }

        /// <summary>
        /// Requests the cancel permission from the session; a null authorization stops silently,
        /// otherwise it is converted to the domain type for the cancellation.
        /// </summary>
        public void CancelarVenda(MovimentacaoDto movimentacao)
        {
            AutorizacaoDto autorizacao = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarDocumentoFiscal>();
            if (autorizacao.IsNull())
                return;

            this.CancelarVenda(movimentacao, AutorizacaoProjection.Morfar(autorizacao));
        }

        /// <summary>
        /// Cancels an issued document. Online, situation 13 is refused with a wait message, and
        /// anything other than 2 or 14 is refused outright. The server then records a history entry
        /// with situation 4, and the continuation checks the result. On success it updates cash,
        /// prints the receipt, clears UltimaNfce, reverses payments and annuls pharmacy
        /// authorizations. When offline is available it cancels locally instead. The loader is
        /// hidden and the ready event raised in every case.
        /// </summary>
        protected virtual void CancelarVenda(MovimentacaoDto movimentacao, Autorizacao autorizacao)
        {
            OnEmissorAvisoEvent("Cancelando...");
            ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Cancelando..."); });
            DispatcherHelper.DoEvents();
            if (!PdvEstadoOffline)
            {
                var situacao = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, SituacaoMovimentacaoDto>(service => service.ObterSituacaoAtualizada(movimentacao.Id));
                if (movimentacao.IsNotNull() && situacao.Codigo == 13)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "Esta venda não pode ser cancelada pois está com situação 'Autorizado'. Aguarde alguns instantes e tente novamente.");
                    LoaderProcessoService.EsconderLoader();
                    return;
                }

                if (movimentacao.IsNotNull() && situacao.Codigo != 2 && situacao.Codigo != 14)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "Esta venda não pode ser cancelada.");
                    LoaderProcessoService.EsconderLoader();
                    return;
                }
            }
            MovimentacaoDto dtoAtualizado = null;
            Task.Run(async () =>
            {
                if (movimentacao.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica)
                {
                    dtoAtualizado = await _service.Canal<INotaFiscalConsumidorEletronicaModuleService, Task<MovimentacaoDto>>(service =>
                                            service.AdicionarHistoricoAsync(new HistoricoDto()
                                            {
                                                SituacaoMovimentacao = SituacaoMovimentacaoProjection.ProjectedAsDto(
                                                    SituacoesMovimentacao.ObterPorCodigo(4)),
                                                MovimentacaoReferencia = movimentacao.Id,
                                                Observacao =
                                                    $"Cancelamento de NFC-e autorizado por {autorizacao.NomeUsuario}"
                                            }));
                }
                else
                {
                    dtoAtualizado = (MovimentacaoDto)await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service =>
                        ((IMovimentacaoService<MovimentacaoBaseDto>)service).AdicionarHistoricoAsync(new HistoricoDto()
                        {
                            SituacaoMovimentacao = SituacaoMovimentacaoProjection.ProjectedAsDto(SituacoesMovimentacao.ObterPorCodigo(4)),
                            MovimentacaoReferencia = movimentacao.Id,
                            Observacao = $"Cancelamento de NF-e autorizado por {autorizacao.NomeUsuario}"
                        }));
                }
            }).ContinueWith(delegate (Task task)
            {
                try
                {
                    if (HelperObject.IsNotNull(task.Exception))
                    {
                        // A "Duplicidade" message is not retried offline; the user is pointed to
                        // checking the document's situation on the output movements screen.
                        if (task.Exception.InnerException.Message.Contains("Duplicidade"))
                            throw new Exception(
                                $"{task.Exception.InnerException.Message}.\nAcesse 'Movimentações de saída' e realize a consulta da situação do documento fiscal eletrônico.");

                        // With a valid offline configuration the document is cancelled locally. It
                        // is refused when it is missing from the local repository, or when its
                        // history is an offline contingency entry, which has no protocol.
                        // Otherwise the cancellation is applied and cash removed, and the event is
                        // raised before the record is updated. No receipt can be printed on this
                        // path.
                        var configuracaoOffline = ConfiguracaoOffline.Carregar();
                        if (configuracaoOffline.PdvOfflineValido && DadosSistema.HabilitacaoLocalContemModuloPdvOffline(false))
                        {
                            var documentoFiscal = this._movimentacaoRepositoryRead.GetOneBy(x => x.Id, movimentacao.Id.TryParseReferencia());
                            if (HelperObject.IsNull(documentoFiscal))
                                throw new Exception(task.Exception.InnerException.Message);

                            if (HelperObject.Is<HistoricoContingencia>(documentoFiscal.Historico) && HelperObject.To<HistoricoContingencia>(documentoFiscal.Historico)?.Offline == true)
                                throw new Exception("Não foi possível consultar o número de protocolo.");

                            MelriRa.Domain.Main.Services.MovimentacoesSer.NotaFiscalConsumidorEletronicaServiceOffline.CancelarNormalOffline(documentoFiscal.To<IDocumentoFiscalEletronico>(), DadosSistema.ObterProxy(), DadosSistema.NomeUsuario, configuracaoOffline);

                            this.RemoverValorDinheiroSangria(movimentacao);

                            OnDocumentoFiscalCanceladoEvent(movimentacao.Id);
                            UltimaNfce = null;
                            this._movimentacaoRepositoryWrite.Update(documentoFiscal);

                            DialogoFactory.MostrarDialogoConfirma(movimentacao.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica
                                    ? "NFC-e cancelada com sucesso. Impressão do comprovante de cancelamento não disponível."
                                    : "NF-e cancelada com sucesso. Impressão do comprovante de cancelamento não disponível.");
                        }
                        else
                        {
                            throw new Exception(task.Exception.InnerException.Message);
                        }
                    }
                    else
                    {
                        // The server's result must be in situation 4; otherwise its last history
                        // observation becomes the error message.
                        if (dtoAtualizado.Situacao.Codigo != 4)
                            throw new Exception(dtoAtualizado.Historicos.LastOrDefault().Observacao);

                        this.RemoverValorDinheiroSangria(movimentacao);

                        if (DialogoFactory.MostrarDialogoSimNao(movimentacao.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica
                                ? "NFC-e cancelada com sucesso. Imprimir o comprovante de cancelamento?"
                                : "NF-e cancelada com sucesso. Imprimir o comprovante de cancelamento?") == MessageBoxResult.Yes)
                        {
                            // The receipt uses the authorized XML when it can be loaded; if that
                            // throws, the server is asked for the cancelled document's XML
                            // instead.
                            NFeProc nfceProc;
                            try
                            {
                                nfceProc = ObterNFe(movimentacao);
                            }
                            catch (Exception)
                            {
                                nfceProc = (NFeProc)DadosSistema.GetService().Canal<INotaFiscalConsumidorEletronicaModuleService, MovimentacaoDto>(x => x.PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(movimentacao)).XmlTextoAutorizadoNfceCompactadoGZip.DecodificarBase64CompactoGzipParaString().StringXmlToObject(typeof(NFeProc));
                            }

                            // The first history entry with situation 4 supplies the protocol and
                            // event date; without one, no receipt prints even after the user said
                            // Yes.
                            var historicoEncontrado = dtoAtualizado.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Codigo == 4);
                            if (historicoEncontrado.IsNotNull())
                            {
                                if (movimentacao.Tipo == TipoMovimentacao.NotaFiscalConsumidorEletronica)
                                {
                                    ImprimirCancelamentoNfce(nfceProc, historicoEncontrado.ProtocoloAutorizacao, historicoEncontrado.DataHoraRegistroEvento);
                                }
                                else
                                {
                                    ImprimirCancelamentoNfe(nfceProc, movimentacao);
                                }
                            }
                        }

                        OnDocumentoFiscalCanceladoEvent(movimentacao.Id);
                        UltimaNfce = null;

                        // Reversals run in three groups. Wallet entries with a valid NSU are
                        // reversed by NSU. TEF card items are cancelled when their species is not
                        // 27 and at least one entry has an authorization code. Wallet items are
                        // cancelled the same way when they also hold an entry outside the NSU
                        // reversal. Every entry of a selected item becomes a (Rede, Nsu, Valor)
                        // transaction.
                        EstornarPagamentosDigitais(dtoAtualizado.ItensPagamentos.SelectMany(item => item.InformacoesTransacaoCarteriaDigital.Where(x => x.IsNsuValidoCancelamentoShipay).Select(x => x.Nsu)));
                        CancelarTransacaoTef(new List<InformacaoTransacao>(dtoAtualizado.ItensPagamentos?.Where(x => x.InformacoesTransacaoTef.Any() && x.EspeciePagamento.Codigo != 27 && x.InformacoesTransacaoTef
                            .Any(y => !y.CodigoAutorizacaoTransacao.IsNullOrEmpty())).SelectMany(x => x.InformacoesTransacaoTef.Select(y => new InformacaoTransacao(y.Rede, y.Nsu, y.Valor)))));
                        CancelarTransacaoTef(new List<InformacaoTransacao>(dtoAtualizado.ItensPagamentos?.Where(x => x.InformacoesTransacaoCarteriaDigital.Any() && x.EspeciePagamento.Codigo != 27 && x.InformacoesTransacaoCarteriaDigital
                            .Any(y => !y.CodigoAutorizacaoTransacao.IsNullOrEmpty()) && x.InformacoesTransacaoCarteriaDigital.Any(y => !y.IsNsuValidoCancelamentoShipay)).SelectMany(x => x.InformacoesTransacaoCarteriaDigital.Select(y => new InformacaoTransacao(y.Rede, y.Nsu, y.Valor)))));

                        // For pharmacies with a drugstore-portal authorization number, that sale
                        // is annulled on the portal before the confirmation is shown.
                        if (DadosSistema.IsFarmacia && !string.IsNullOrEmpty(dtoAtualizado.NumeroAutorizacaoPortalDrograria))
                        {
                            _farmaciaService.AnularVendaPortalDrogaria(dtoAtualizado.OperadoraPortalDrograria, dtoAtualizado.NumeroAutorizacaoPortalDrograria, 1);
                            DialogoFactory.MostrarDialogoConfirma("001 - Operação anterior cancelada com sucesso");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the continuation, including the rethrown server messages,
                    // ends in a single dialog prefixed with "Erro ao cancelar documento." and the
                    // reason.
                    DialogoFactory.MostrarDialogoConfirma(
                        $"Erro ao cancelar documento. {Environment.NewLine} Motivo: {ex.Message}");
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                    this.OnEmissorProntoEvent();
                }
            });
        }
       
        private void RemoverValorDinheiroSangria(MovimentacaoDto movimentacao)
        {
            // Mirrors AdicionarValorSangria: cash payments with species code 1 are summed, and a
            // positive sum is subtracted from the local cash total.
            var valorRecebidoDinheiro = movimentacao.ItensPagamentos?.Where(x => x.EspeciePagamento.Codigo == 1).Sum(x => x.Valor) ?? 0;
            if (valorRecebidoDinheiro > 0.00m)
                new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead).AlterarValor(valorRecebidoDinheiro, false);
        }
        #endregion

        #region Eventos Nfce

        /// <summary>
        /// Raises the type event on whatever thread calls it, which is the UI thread after status
        /// checks and a task thread after transmissions.
        /// </summary>
        protected void OnAlterouTipoEmissao(int tipoEmissao)
        {
            AlterarTipoEmissaoNfceEvent?.Invoke(this, tipoEmissao);
        }

        /// <summary>
        /// Each subscription attaches a handler to the private event and disposing it detaches the
        /// handler; values raised before subscribing are not replayed.
        /// </summary>
        public IObservable<int> WhenAlterarTipoEmissaoNfceEvent
        {
            get
            {
                return Observable.FromEventPattern<EventHandler<int>, int>(
                    h => AlterarTipoEmissaoNfceEvent += h,
                    h => AlterarTipoEmissaoNfceEvent -= h).Select(x => x.EventArgs);
            }
        }

        protected void OnPdvOffline(bool pdvOffline)
        {
            PdvOfflineEvent?.Invoke(this, pdvOffline);
        }

        public IObservable<bool> WhenPdvOfflineEventEvent
        {
            get
            {
                return Observable.FromEventPattern<EventHandler<bool>, bool>(
                    h => PdvOfflineEvent += h,
                    h => PdvOfflineEvent -= h).Select(x => x.EventArgs);
            }
        }

        protected void OnCancelarFinalizacao()
        {
            CancelarFinalizacaoEvent?.Invoke(this, true);
        }

        public IObservable<bool> WhenCancelarFinalizacaoEvent
        {
            get
            {
                return Observable.FromEventPattern<EventHandler<bool>, bool>(
                    h => CancelarFinalizacaoEvent += h,
                    h => CancelarFinalizacaoEvent -= h).Select(x => x.EventArgs);
            }
        }

        private void OnTransmitiuDocumentos(IEnumerable<ResumoNfceTransmitidaDto> resumo)
        {
            ExibirResumoNfceTransmitidaEvent?.Invoke(this, resumo);
        }

        public IObservable<IEnumerable<ResumoNfceTransmitidaDto>> WhenExibirResumoNfceTransmitidaEvent
        {
            get
            {
                return Observable.FromEventPattern<EventHandler<IEnumerable<ResumoNfceTransmitidaDto>>, IEnumerable<ResumoNfceTransmitidaDto>>(
                    h => ExibirResumoNfceTransmitidaEvent += h,
                    h => ExibirResumoNfceTransmitidaEvent -= h).Select(x => x.EventArgs);
            }
        }

        #endregion

        #region Métodos de Propriedades
        /// <summary>
        /// Always NFC-e, even when a legal-entity sale was sent as NF-e.
        /// </summary>
        public TipoMovimentacao Tipo
        {
            get
            {
                return TipoMovimentacao.NotaFiscalConsumidorEletronica;
            }
        }

        public override DateTime RetornarDataEmissao()
        {
            return DateTime.Now;
        }

        public void FinalizarDocumentoFiscal()
        {
        }

        /// <summary>
        /// Key, series and number come from the last document and fall back to an empty string or 0
        /// when there is none.
        /// </summary>
        public override string RetornarChaveAcesso()
        {
            return UltimaNfce?.ChaveAcesso ?? string.Empty;
        }

        public override string RetornarSerie()
        {
            return UltimaNfce?.Serie ?? string.Empty;
        }

        public override long RetornarNumeroDocumento()
        {
            return UltimaNfce?.Numero ?? 0;
        }

        public string RetornarXmlAutorizadoTexto()
        {
            return string.Empty;
        }

        /// <summary>
        /// Only raises the ready event; no server or printer state is checked.
        /// </summary>
        public override void VerificarEstado()
        {
            OnEmissorProntoEvent();
        }

        /// <summary>
        /// Raises the finished-document event with the effected movement's number.
        /// </summary>
        public override void EfetivouPreDocumentoFiscal(MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao movimentacao)
        {
            OnEmissorTerminouDocumentoFiscalEvent(movimentacao.Numero);
        }

        /// <summary>
        /// After clearing, Cancelar on a closed document throws and the key, series and number
        /// getters return their empty values.
        /// </summary>
        public void LimparUltimoDocumentoEmitido()
        {
            this.UltimaNfce = null;
        }
        #endregion

        /// <summary>
        /// Resends rejected documents on a background thread after a confirmation built from their
        /// count. One document gives "Transmitir 1 nota fiscal rejeitada?" and three give
        /// "Transmitir 3 notas fiscais rejeitadas?". Their reference ids go to the server and the
        /// summary is published. The loader is hidden and the ready event raised even when the user
        /// declines.
        /// </summary>
        public void TransmitirDocumentosRejeitados(IEnumerable<ViewModels.ItemResumoNfce> movimentacoes)
        {
            new Thread(() =>
            {
                try
                {
                    var mensagem = movimentacoes.Count() == 1 ? "Transmitir 1 nota fiscal rejeitada?" : $"Transmitir {movimentacoes.Count()} notas fiscais rejeitadas?";
                    if (Application.Current.Dispatcher.Invoke(() => DialogoFactory.MostrarDialogoSimNao(mensagem, false)) != MessageBoxResult.Yes)
                        return;

                    OnEmissorAvisoEvent("Aguarde! Transmitindo notas fiscais rejeitadas...");
                    LoaderProcessoService.MostrarLoader("Aguarde! Transmitindo notas fiscais rejeitadas...");
                    var resumo = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, IEnumerable<ResumoNfceTransmitidaDto>>(service => service.EfetivarDocumentosRejeitados(movimentacoes.Select(x => x.MovimentacaoReferencia)));
                    OnTransmitiuDocumentos(resumo);
                }
                catch (Exception ex)
                {
                    Application.Current.Dispatcher.Invoke(() => DialogoFactory.MostrarDialogoConfirma(ex.Message, false));
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                    OnEmissorProntoEvent();
                }
            })
            { IsBackground = true }
                .Start();
        }
    }
}
