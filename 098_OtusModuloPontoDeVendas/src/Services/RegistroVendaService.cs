/*
 * Issues, cancels and reprints non-fiscal sale records at the point of sale, on top of the shared
 * non-fiscal emitter base class. Finalizar takes the next number from the remote sequence and
 * keeps it in _numeroDocumento, which Cancelar and RetornarNumeroDocumento read; a completed
 * Cancelar resets it to zero. Cancelling loads the stored record, cancels it, adds its cash back
 * to the local withdrawal balance, saves it, reprints it and reverses wallet and card
 * transactions. Receipts are built from the domain entity or from a DTO fetched remotely, matched
 * to the configured paper, and printed on a background task. After a pre-document is committed,
 * the record is printed, followed later by the exchange ticket, customer balances and boletos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Xpf.Core;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.OutrasAcoesModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.Models.ObterRegistroVenda;
using MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Pix.Shipay.Models.Enums;
using MelriRa.Infrastructure.Crosscutting.Report.RegistroVenda;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Models.TEF;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace Otus.Modulo.PontoDeVendas.Services
{
    /// <summary>
    /// Emitter for sale records: the base class runs the sale flow, and this class adds numbering,
    /// cancellation, printing and searches.
    /// </summary>
    public class RegistroVendaService : EmissorNaoFiscalService, IRegistroVendaService
    {
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IRepositoryRead<Movimentacao> _movimentacaoRepositoryRead;
        private readonly IRepositoryWrite<Movimentacao> _movimentacaoRepositoryWrite;
        private readonly IWService _service;
        private readonly ISessaoService _sessaoService;

        /// <summary>
        /// Number of the last record finalized through this instance. Zero means none, or that it
        /// has already been cancelled, and Cancelar then refuses a closed document.
        /// </summary>
        private long _numeroDocumento;
        /// <summary>
        /// These two repositories are only used to build a ValorSangriaService when a cancelled
        /// record had cash payments.
        /// </summary>
        private readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
        private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;
        private readonly IBoletoProxyService _boletoProxyService;

        /// <summary>
        /// The printer, remote service, Shipay, person repository and TEF dependencies go to the
        /// base class. The printer, remote service and session are also kept here for printing,
        /// numbering and permission checks.
        /// </summary>
        public RegistroVendaService(IImpressoraNaoFiscalService impressoraNaoFiscalService, IRepositoryRead<Movimentacao> movimentacaoRepositoryRead, IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite, IWService service, ISessaoService sessaoService, IShipayService shipayService, IRepositoryRead<Pessoa> pessoaRepositoryRead, IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, ITefService tefService, IBoletoProxyService boletoProxyService)
            : base(impressoraNaoFiscalService, service, shipayService, pessoaRepositoryRead, tefService)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _service = service;
            _sessaoService = sessaoService;
            _valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
            _valorSangriaRepositoryRead = valorSangriaRepositoryRead;
            _boletoProxyService = boletoProxyService;
        }

        /// <summary>
        /// Raises the ready event straight after base initialization, with no device check of its
        /// own.
        /// </summary>
        public override void InicializarEmissor()
        {
            base.InicializarEmissor();
            OnEmissorProntoEvent();
        }

        public override void Finalizar(IEnumerable<IMensagemPromocional> mensagemPromocional)
        {
            // The number comes from the RegistroVenda sequence before the base class finalizes.
            // The same value is passed to the completion event and kept for a later Cancelar.
            _numeroDocumento = _service.Canal<IMovimentacaoSaidaModuleService, long>(x => x.ObterNumero(TipoSequenciaMovimentacao.RegistroVenda));

            base.Finalizar(mensagemPromocional);

            OnEmissorTerminouDocumentoFiscalEvent(_numeroDocumento);
        }

        /// <summary>
        /// Shows the loader and always hides it in finally, even on the early returns for zero
        /// copies or a declined prompt.
        /// </summary>
        private void ImprimirRegistroVenda(RegistroVendaImpresso registroVendaImpresso)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                int numeroVias = DadosSistema.ConfiguracaoDto.Saida.NumeroViasRegistroVenda.Valor;

                // A configured copy count of zero or less skips printing without asking the user.
                if (numeroVias <= 0)
                    return;

                var exibirDialog = DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressao.Valor;

                // When SolicitarImpressao is on, only an explicit Yes goes on to printing.
                if (exibirDialog && DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o registro de venda?") != MessageBoxResult.Yes)
                    return;

                // The A4 setting wins and gives RelatorioRegistroVendaA4. Otherwise a 56–58 mm
                // roll gets the narrow report, and every other roll size gets the 79–80 mm layout.
                var impresso = !DadosSistema.ConfiguracaoDto.Saida.ImprimirDanfeNfceEmFolhaA4.Valor
                    ? DadosSistema.TamanhoBobina != TamanhoBobina.Papel56Mm57Mm58Mm
                        ? (IRelatorio)new RelatorioRegistroVenda79Mm80Mm(registroVendaImpresso, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, DadosSistema.EmpresaLogada.Imagem)
                        : (IRelatorio)new RelatorioRegistroVenda56Mm57Mm58Mm(registroVendaImpresso, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, DadosSistema.EmpresaLogada.Imagem)
                    : new RelatorioRegistroVendaA4(registroVendaImpresso, DadosSistema.EmpresaLogada.Imagem);

                // Printing runs on a background task, so the loader is hidden before printing
                // ends, and exceptions thrown inside the task are not reached by the catch below.
                // With numeroVias = 2, the same report object is printed twice in a row.
                Task.Factory.StartNew(() =>
                {
                    for (int i = 0; i < numeroVias; i++)
                        _impressoraNaoFiscalService.Imprimir(impresso);
                });
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// A document that is not yet closed has nothing stored, so only the cancelled event is
        /// raised. A closed one is cancelled by the number kept from Finalizar.
        /// </summary>
        public override void Cancelar(IEstadoDocumentoFiscal estadoDocumentoFiscal, Autorizacao autorizacao)
        {
            if (!estadoDocumentoFiscal.Is<DocumentoFiscalFechado>())
            {
                OnDocumentoFiscalCanceladoEvent();
                return;
            }

            // Zero means no Finalizar ran in this session, or the document was already cancelled
            // here. Such records have to be cancelled from the movement list.
            if (_numeroDocumento == 0)
                throw new Exception("Documento inválido. Faça o cancelamento na lista de movimentações!");

            CancelarComAutorizacao(_numeroDocumento, autorizacao);

            // Reset so that a second Cancelar on the same document reaches the zero check above
            // and throws.
            _numeroDocumento = 0;
        }

        /// <summary>
        /// Gives the number from the last Finalizar, or zero before any Finalizar or after a
        /// cancel.
        /// </summary>
        public override long RetornarNumeroDocumento()
        {
            return _numeroDocumento;
        }

        /// <summary>
        /// Identifies the movement type this emitter produces.
        /// </summary>
        public TipoMovimentacao Tipo
        {
            get { return TipoMovimentacao.RegistroVenda; }
        }

        /// <summary>
        /// Has no body; this emitter does no extra work when the fiscal document is finalized.
        /// </summary>
        public void FinalizarDocumentoFiscal()
        {
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string RetornarXmlAutorizadoTexto()
        {
            return string.Empty;
        }

        /// <summary>
        /// Ignores the CFe data it is given.
        /// </summary>
        public void SetarUltimoCfeDto(CFeDto cFeDto) { }

        /// <summary>
        /// Blocks on the remote task's Result, then wraps each returned MovimentacaoDto in a
        /// DocumentoFiscalEletronicoLocal through its builder.
        /// </summary>
        public IEnumerable<DocumentoFiscalEletronicoLocal> PesquisarRegistroVenda(string informacao)
        {
            return _service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(x => x.PesquisarRegistroVenda(informacao)).Result.Select(item => DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(item).Build()).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Same blocking search and mapping as above, limited to the given count of RegistroVenda
        /// movements.
        /// </summary>
        public IEnumerable<DocumentoFiscalEletronicoLocal> PesquisarRegistroVendaQuantidadeRegistros(int quantidadeRegistros)
        {
            return _service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(x => x.PesquisarMovimentacaoPorQuantidadeRegistros(quantidadeRegistros, TipoMovimentacao.RegistroVenda)).Result.Select(item => DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(item).Build()).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Shared cancel path. With no authorization supplied, the session's cancel permission is
        /// checked first. Cancellation, cash return, saving, reprinting and payment reversals then
        /// run in that order.
        /// </summary>
        private void CancelarComAutorizacao(long numero, Autorizacao autorizacao = null)
        {
            OnEmissorAvisoEvent("Cancelando NFC-e...");

            // The loader is shown through the main thread, and DoEvents lets the UI draw it before
            // the blocking work that follows.
            ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Cancelando NFC-e..."));

            DispatcherHelper.DoEvents();

            // A caller that passes an authorization skips the session check. Otherwise a null
            // permission result ends the cancel before anything is loaded.
            if (autorizacao == null && _sessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarDocumentoFiscal>() == null)
                return;

            // Searches by number among RegistroVenda movements only. The as cast leaves null if no
            // such entity comes back.
            var registroVenda = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification
                .PorNumero(MovimentacaoSpecification.PorTipo<RegistroVenda>(), numero)) as RegistroVenda;

            // A record missing from the local repository cannot be cancelled here, so the user is
            // sent to the outgoing-movements screen.
            if (registroVenda.IsNull())
            {
                DialogoFactory.MostrarDialogoConfirma("Esse registro de venda deve ser cancelado em Saídas > Movimentações de saída", false);
                return;
            }

            registroVenda?.Cancelar(autorizacao);

            // Only cash payments count, and no payments gives 0. Example: 30 in cash plus 20 by
            // card gives 30, which goes to AlterarValor with subtrair: false.
            var totalDinheiroCancelado = registroVenda.Pagamentos?.Where(x => x.EspeciePagamento.Codigo == (short)EnumEspeciePagamento.Dinheiro).Sum(x => x.Valor) ?? 0;
            if (totalDinheiroCancelado > 0)
            {
                var sangriaService = new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead);
                sangriaService.AlterarValor(totalDinheiroCancelado, subtrair: false);
            }

            // The cancelled state is saved before the reprint and before any wallet or TEF
            // reversal is attempted.
            _movimentacaoRepositoryWrite.Update(registroVenda);

            // Reprints the record after cancelling it, using the same copy count and prompt rules
            // as a normal print.
            ImprimirRegistroVenda(registroVenda.ObterImpresso());

            // Every NSU from every transaction of each digital-wallet payment is passed to the
            // base class's EstornarPagamentosDigitais.
            if (registroVenda.Pagamentos?.OfType<ItemPagamentoCarteiraDigital>().Any() ?? false)
            {
                EstornarPagamentosDigitais(registroVenda.Pagamentos.OfType<ItemPagamentoCarteiraDigital>().SelectMany(pagamentoCarteiraDigital => pagamentoCarteiraDigital.InformacoesTransacao.Select(transacaoCarteiraDigital => transacaoCarteiraDigital.Nsu)));
            }

            if (registroVenda.Pagamentos?.OfType<ItemPagamentoCartao>().Any() ?? false)
            {
                // Card payments count when they have transaction info, are not a gift card and
                // have at least one non-empty authorization code. Each of their transactions
                // becomes an InformacaoTransacao of network, NSU and value.
                var informacoes = registroVenda.Pagamentos
                                        ?.OfType<ItemPagamentoCartao>()
                                        .Where(x => x.InformacoesTransacao.Any()
                                          && x.EspeciePagamento.Codigo != (short)EnumEspeciePagamento.CartaoPresente
                                          && !x.InformacoesTransacao.All(y => y.CodigoAutorizacaoTransacao.IsNullOrEmpty()))
                                        .SelectMany(x => x.InformacoesTransacao.Select(y => new InformacaoTransacao(y.Rede, y.Nsu, y.Valor)))
                                        .ToList();

                CancelarTransacaoTef(informacoes);
            }

            if (registroVenda.Pagamentos?.OfType<ItemPagamentoCarteiraDigital>().Any() ?? false)
            {
                // Each condition is checked per payment. A wallet payment counts if any
                // transaction is not UNPAID and any transaction has an NSU valid for Shipay
                // cancellation, and then all of its transactions are sent to CancelarTransacaoTef.
                var informacoes = registroVenda.Pagamentos
                                        ?.OfType<ItemPagamentoCarteiraDigital>()
                                        .Where(x => x.InformacoesTransacao.Any()
                                            && x.EspeciePagamento.Codigo != (short)EnumEspeciePagamento.CartaoPresente
                                            && x.InformacoesTransacao.Any(y => y.CodigoAutorizacaoTransacao != StatusTransacaoPix.UNPAID)
                                            && x.InformacoesTransacao.Any(y => y.IsNsuValidoCancelamentoShipay))
                                        .SelectMany(x => x.InformacoesTransacao.Select(y => new InformacaoTransacao(y.Rede, y.Nsu, y.Valor)))
                                        .ToList();

                CancelarTransacaoTef(informacoes);
            }

            // Hides the loader shown at the start of this method, again through the main thread.
            ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
        }

        /// <summary>
        /// Passes no authorization, so the session's cancel permission decides whether anything
        /// happens.
        /// </summary>
        public void Cancelar(long numero)
        {
            CancelarComAutorizacao(numero);
        }

        /// <summary>
        /// Reprints by number, after the session permits document reprinting.
        /// </summary>
        public void Imprimir(long numero)
        {
            if (_sessaoService.VerificarPermissao<PontoDeVenda, PermitirReimprimirDocumentoFiscal>() == null)
                return;

            var registroVenda = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification
                 .PorNumero(MovimentacaoSpecification.PorTipo<RegistroVenda>(), numero)) as RegistroVenda;

            // Prefers the local entity. If it is missing, the movement is fetched remotely by
            // origin number, blocking on Result, and turned into a receipt.
            RegistroVendaImpresso impresso = registroVenda != null ? registroVenda.ObterImpresso() :
            ObterRegistroVendaImpresso(_service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service =>
                service.ObterPorNumeroOrigem(numero, TipoMovimentacao.RegistroVenda)).Result);

            // Null comes back when the remote call returns the null-object DTO, so a number found
            // in neither place ends in this exception.
            if ((impresso).IsNull())
                throw new Exception($"Registro de venda número {numero} não pode ser impresso.");
            
            ImprimirRegistroVenda(impresso);
        }

        /// <summary>
        /// Builds the receipt model from a DTO. A MovimentacaoDtoNull gives null, which the callers
        /// either check or pass on to printing.
        /// </summary>
        private RegistroVendaImpresso ObterRegistroVendaImpresso(MovimentacaoDto dto)
        {
            if (dto.Is<MovimentacaoDtoNull>())
                return null;

            // The receipt is marked cancelled when the DTO's situation code equals the Cancelada
            // value.
            var cancelado = dto.Situacao.Codigo == (int)EnumMovimentacaoSituacao.Cancelada;

            // Barcode falls back to an empty string when there is no product or barcode. The other
            // product fields are read directly.
            var itens = dto.Itens.Select(i =>
                ItemRegistroVendaImpresso.Criar()
                    .ComNumero(i.Numero)
                    .ComCodigo(i.ProdutoServico.CodigoInterno)
                    .ComBarras(i.ProdutoServico?.Produto?.CodigoBarras ?? string.Empty)
                    .ComDescricao(i.ProdutoServico.Descricao)
                    .ComUnidadeMedida(i.ProdutoServico.UnidadeMedida.Sigla)
                    .ComQuantidade(i.Quantidade)
                    .ComPrecoUnitario(i.PrecoUnitario)
                    .ComDesconto(i.TotalDesconto)
                    .ComTotal(i.TotalLiquido)
                    .ComCancelado(i.Cancelado)
                    .ComAcrescimo(i.TotalOutrasDespesas)
                    .ComTotalBruto(i.TotalBruto)
                    .ComObservacao(i.ObservacaoDigitada)
                    .Build());

            // Payments of zero or less are left off the printed list, but TotalRecebido below
            // still sums ValorDigitado over every payment.
            var pagamentos = dto.ItensPagamentos
                .Where(x => x.Valor > decimal.Zero)
                .Select(i => ItemPagamentoRegistroVendaImpresso.Criar()
                    .ComDescricao(RetornarDescricao(i))
                    .ComValor(i.Valor)
                    .ComValorDigitado(i.ValorDigitado)
                    .Build());

            // Each address is printed as street, number, complement, district and municipality-UF
            // when it is not an EnderecoDtoNull, and empty otherwise. The customer address and
            // telephone get "Endereço: " and "Telefone: " prefixes, and the subtotal is products
            // plus services.
            return RegistroVendaImpresso.Criar()
                .ComNumero(dto.Numero)
                .ComCancelado(cancelado)
                .ComNomeEmpresa(dto.Empresa.Nome)
                .ComDocumentoEmpresa(dto.Empresa.CpfCnpjFormatado)
                .ComDataEmissao(dto.DataHoraEmissao)
                .ComEnderecoEmpresa(dto.Empresa.EnderecoPrincipal.IsNot<EnderecoDtoNull>()
                    ? $"{dto.Empresa.EnderecoPrincipal.Logradouro}, {dto.Empresa.EnderecoPrincipal.Numero} " +
                      $"{dto.Empresa.EnderecoPrincipal.Complemento} {dto.Empresa.EnderecoPrincipal.Bairro} " +
                      $"{dto.Empresa.EnderecoPrincipal.Municipio?.Nome}-{dto.Empresa.EnderecoPrincipal.Municipio?.UF?.Sigla}" : string.Empty)
                .ComTelefoneEmpresa(dto.Empresa.TelefonePrincipal.Numero)
                .ComNomeCliente(dto.Pessoa.Nome)
                .ComDocumentoCliente(string.IsNullOrEmpty(dto.Pessoa.CpfCnpjFormatado) ? string.Empty : dto.Pessoa.CpfCnpjFormatado)
                .ComEnderecoCliente(dto.Pessoa.EnderecoPrincipal.IsNot<EnderecoDtoNull>()
                    ? $"Endereço: {dto.Pessoa.EnderecoPrincipal.Logradouro}, {dto.Pessoa.EnderecoPrincipal.Numero} " +
                      $"{dto.Pessoa.EnderecoPrincipal.Complemento} {dto.Pessoa.EnderecoPrincipal.Bairro} " +
                      $"{dto.Pessoa.EnderecoPrincipal.Municipio?.Nome}-{dto.Pessoa.EnderecoPrincipal.Municipio?.UF?.Sigla}" : string.Empty)
                .ComTelefoneCliente(string.IsNullOrEmpty(dto.Pessoa.TelefonePrincipal.Numero)
                    ? string.Empty
                    : $"Telefone: {dto.Pessoa.TelefonePrincipal.Numero}")
                .ComItens(itens)
                .ComPagamentos(pagamentos)
                .ComDesconto(dto.TotalDescontoAplicado)
                .ComAcrescimo(dto.TotalOutrasDespesas)
                .ComTotal(dto.Total)
                .ComTotalRecebido(dto.ItensPagamentos.Sum(x => x.ValorDigitado))
                .ComTroco(dto.Troco)
                .ComSubTotal(dto.TotalProdutos + dto.TotalServicos)
                .ComObservacao(dto.Observacao)
                .ComFrete(dto.TotalFrete)
                .Build();
        }

        /// <summary>
        /// Picks the printed payment label, and the order of checks matters. A wallet payment on a
        /// network containing "pix" is dynamic if any transaction has an EndToEndId and static if
        /// none do. A CartaoCredito payment with any debit TEF transaction prints "Cartão de
        /// débito". A credit payment with no TEF transactions falls through to the species
        /// description.
        /// </summary>
        private static string RetornarDescricao(ItemPagamentoDto i)
        {
            if ((i.EspeciePagamento.Codigo == (short)EnumEspeciePagamento.CarteiraDigital && i.InformacoesTransacaoCarteriaDigital?.Any(x => x.Rede.ToLower().Contains("pix")) == true) && i.InformacoesTransacaoCarteriaDigital?.Any(x => !x.EndToEndId.IsNullOrEmpty()) == true)
                return "PagInst(PIX)Dinâmico";

            if ((i.EspeciePagamento.Codigo == (short)EnumEspeciePagamento.CarteiraDigital && i.InformacoesTransacaoCarteriaDigital?.Any(x => x.Rede.ToLower().Contains("pix")) == true) && i.InformacoesTransacaoCarteriaDigital?.All(x => x.EndToEndId.IsNullOrEmpty()) == true)
                return "PagInst(PIX)Estático";

            if (i.EspeciePagamento.Codigo == (short)EnumEspeciePagamento.CartaoCredito && i.InformacoesTransacaoTef.Any(x => x.Debito))
                return "Cartão de débito";

            if (i.EspeciePagamento.Codigo == (short)EnumEspeciePagamento.CartaoCredito && i.InformacoesTransacaoTef.Any(x => !x.Debito))
                return "Cartão de crédito";

            return i.EspeciePagamento.Descricao;
        }

        /// <summary>
        /// Projects the movement to a DTO once and reuses it for the record, the exchange ticket,
        /// customer values and boleto printing. The record is printed before the base class handles
        /// the commit.
        /// </summary>
        public override void EfetivouPreDocumentoFiscal(Movimentacao movimentacao)
        {
            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao);

            var impresso = ObterRegistroVendaImpresso(movimentacaoDto);
            ImprimirRegistroVenda(impresso);

            base.EfetivouPreDocumentoFiscal(movimentacao);

            // After DormirAsync with 2000, the delegate prints the exchange ticket and then the
            // customer values. Boleto printing is marshalled to the main thread.
            DormirAsync(2000, dormirForaDelegate: x =>
            {
                ImprimirTicketTroca(movimentacaoDto);
                ImprimirValoresCliente(movimentacaoDto);

                ThreadPrincipal.Executar(()=>  ImpressaoBoletoService.Init().ComBoletoProxyService(_boletoProxyService).VerificarImpressaoBoletos(movimentacaoDto));
            });
        }

        /// <summary>
        /// Has no body; there is no last-issued document state to clear.
        /// </summary>
        public void LimparUltimoDocumentoEmitido()
        {
        }

        /// <summary>
        /// Runs only when the configuration asks for it and the user answers Yes. It prints
        /// synchronously with no A4 option, and errors go to the exception helper instead of being
        /// thrown.
        /// </summary>
        private void ImprimirTicketTroca(MovimentacaoDto movimentacao)
        {
            try
            {
                if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressaoTicketTroca.Valor)
                    return;

                var resultado = DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o ticket de troca?");

                if (resultado != MessageBoxResult.Yes)
                    return;

                var impresso = DadosSistema.TamanhoBobina != TamanhoBobina.Papel56Mm57Mm58Mm
                    ? (IRelatorio)new RelatorioTicketTroca79Mm80Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                    : new RelatorioTicketTroca56Mm57Mm58Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

                _impressoraNaoFiscalService.Imprimir(impresso);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private void ImprimirValoresCliente(MovimentacaoDto movimentacao)
        {
            try
            {
                // Skips only the system-reserved consumer, and only when at least one of the two
                // settings is off. With both settings on, that consumer goes on to the queries.
                if (!DadosSistema.ConfiguracaoDto.Saida.ImprimirSaldoDevedorAposVenda.Valor || !DadosSistema.ConfiguracaoDto.Saida.ImprimirCashbackDisponivelAposVenda.Valor)
                    if (movimentacao.Pessoa.ConsumidorReservadoSistema)
                        return;

                var exibirSaldoDevedor = DadosSistema.ConfiguracaoDto.Saida.ImprimirSaldoDevedorAposVenda.Valor;
                var exibirCashbackDisponivel = DadosSistema.ConfiguracaoDto.Saida.ImprimirCashbackDisponivelAposVenda.Valor;

                // Each remote query runs only when its setting is on. Cashback is the sum of all
                // credit and debit item values for the person.
                var saldoDevedor = exibirSaldoDevedor == false
                    ? decimal.Zero
                    : _service.Canal<IRecebimentoModuleService, decimal>(service => service.ObterSaldoDevedor(movimentacao.Pessoa.Id));

                var creditoCashbackDisponivel = exibirCashbackDisponivel == false
                    ? decimal.Zero
                    : _service.Canal<IPessoaModuleService, IEnumerable<ItemCreditoDebitoCashbackDto>>(service => service.ObterItensCreditoDebitoCashback(movimentacao.Pessoa.Id)).Sum(item => item.Valor);

                // Prints nothing unless one amount is positive. Example: debt 0 and cashback 15
                // still prints, while the flags decide which lines the report shows.
                if (saldoDevedor <= decimal.Zero && creditoCashbackDisponivel <= decimal.Zero)
                    return;
                
                // Paper width picks the 56–58 mm or the 79–80 mm report, as in the other receipts.
                var impresso = DadosSistema.TamanhoBobina != TamanhoBobina.Papel56Mm57Mm58Mm
                    ? (IRelatorio)new RelatorioValoresCliente79Mm80Mm(movimentacao.Pessoa, saldoDevedor, creditoCashbackDisponivel, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, exibirSaldoDevedor, exibirCashbackDisponivel)
                    : new RelatorioValoresCliente56Mm57Mm58Mm(movimentacao.Pessoa, saldoDevedor, creditoCashbackDisponivel, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper, exibirSaldoDevedor, exibirCashbackDisponivel);

                _impressoraNaoFiscalService.Imprimir(impresso);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }
    }
}
