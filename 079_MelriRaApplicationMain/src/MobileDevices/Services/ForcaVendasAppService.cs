/*
 * Serves the mobile sales-force client. It answers paged queries for company products and active
 * payment methods, reports account balances, account movements and cash flow for a date range,
 * saves customers and sales orders sent as JSON, and reads back one saved order by number. Every
 * public method catches its own exceptions and reports them in the returned ResultadoDto or
 * ApiData (Exception text, plus ResultadoOk false on ResultadoDto) instead of throwing. Saving an
 * order runs in a fixed sequence: load references and configuration, build the DAV through
 * PedidoVendaMobileProjection, number it, store it, then run follow-up writes and publish a
 * notification.
 */
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// Person, user, price-table, subgroup, product, receivable-installment and department readers
    /// come from MobileAppService through its constructor. The fields below hold the remaining
    /// repositories and services, which only this class uses.
    /// </summary>
    public class ForcaVendasAppService : MobileAppService, IForcaVendasAppService
    {
        private readonly IRepositoryWrite<Pessoa> _pessoaRepositoryWrite;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryRead<TributacaoIbsCbs> _tributacaoIbsCbsRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IFluxoCaixaAppService _fluxoCaixaAppService;
        private readonly IContaAppService _contaAppService;
        private readonly IRequisicaoExternaRepositoryWrite _requisicaoExternaRepositoryWrite;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;
        private readonly IRepositoryWrite<ProdutoServicoEmpresa> _produtoServicoEmpresarRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IEventPublisher _eventPublisher;

        /// <summary>
        /// Eight dependencies go to the base constructor and are read later through inherited
        /// properties such as PessoaRepositoryRead and TabelaPrecoRepositoryRead. The rest are kept
        /// in this class's fields.
        /// </summary>
        public ForcaVendasAppService(
            Infrastructure.Crosscutting.Model.Sistemas.Sistema sistema,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IUsuarioRepositoryRead usuarioRepositoryRead,
            ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead,
            IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryWrite<Pessoa> pessoaRepositoryWrite,
            IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead,
            IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
            IFluxoCaixaAppService fluxoCaixaAppService,
            IContaAppService contaAppService,
            IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
            IRequisicaoExternaRepositoryWrite requisicaoExternaRepositoryWrite,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IRepositoryWrite<ProdutoServicoEmpresa> produtoServicoEmpresarRepositoryWrite,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IEventPublisher eventPublisher,
            IRepositoryRead<Departamento> departamentoRepositoryRead,
            IRepositoryRead<TributacaoIbsCbs> tributacaoIbsCbsRepositoryRead)
            : base(sistema, pessoaRepositoryRead, usuarioRepositoryRead, tabelaPrecoRepositoryRead, subGrupoRepositoryRead, produtoServicoEmpresaRepositoryRead, parcelaRecebimentoRepositoryRead, departamentoRepositoryRead)
        {
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            _fluxoCaixaAppService = fluxoCaixaAppService;
            _contaAppService = contaAppService;
            _requisicaoExternaRepositoryWrite = requisicaoExternaRepositoryWrite;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
            _produtoServicoEmpresarRepositoryWrite = produtoServicoEmpresarRepositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _eventPublisher = eventPublisher;
            _tributacaoIbsCbsRepositoryRead = tributacaoIbsCbsRepositoryRead;
        }

        /// <summary>
        /// Takes every paging argument as a string and converts it here. Convert.ToInt16 turns a
        /// null page into 0, throws FormatException on non-numeric text and OverflowException above
        /// 32767, and any of those ends in the catch block.
        /// </summary>
        public async Task<ResultadoDto> ObterProdutosEmpresa(string pagina, string tamanho, string empresaReferencia, string comTabelasPreco, string comImagens, string versao)
        {
            var resultado = new ResultadoDto();
            try
            {
                // Convert.ToBoolean accepts only "true" or "false" in any letter case, and null
                // becomes false. Any other text throws and the call fails with ResultadoOk false.
                var paginaPesquisa = Convert.ToInt16(pagina);
                var registrosPorPagina = Convert.ToInt32(tamanho);
                var comImagensBool = Convert.ToBoolean(comImagens);

                // versao is turned into a TimeSpan by HelperString.ToTimeSpan before it reaches
                // FindMobile, together with the company reference and the paging values.
                var produtos = await ProdutoServicoEmpresaRepositoryRead.FindMobile(empresaReferencia, paginaPesquisa, registrosPorPagina, HelperString.ToTimeSpan(versao), false);

                resultado.Lista = produtos.Lista.ProjectedAsMobileCollection(comImagensBool);
                resultado.Pagina = paginaPesquisa;
                // Tamanho is the number of items actually returned, not the requested page size.
                // For example, pagina "3" and tamanho "50" with 20 items left give Pagina 3 and
                // Tamanho 20.
                resultado.Tamanho = produtos.Lista.Count();
                resultado.ResultadoOk = true;

                return resultado;
            }
            catch (Exception ex)
            {
                // Each catch block in this class first sets the global logger factory to the
                // trace-source factory and then creates a log. The error is therefore written
                // through that factory whatever was set before.
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());

                var log = LoggerFactory.CreateLog();

                log.LogError($"/ObterProdutosEmpresa/{pagina}/{tamanho}/{empresaReferencia}/{comTabelasPreco}", ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;

                return resultado;
            }
        }

        /// <summary>
        /// Takes a customer as JSON. IdServidor equal to "novo" creates a new person, and any other
        /// value is parsed as the ObjectId of an existing one. A null IdServidor throws on Equals
        /// and is reported as a failure.
        /// </summary>
        public ResultadoDto SalvarCliente(string cliente)
        {
            var resultado = new ResultadoDto();
            try
            {
                // VerificarSistema runs before anything is parsed or written.
                VerificarSistema();

                var clienteMobileDto = new JavaScriptSerializer().Deserialize<ClienteMobileDto>(cliente);

                // Only a new customer is checked for a duplicate CPF/CNPJ. An update always passes
                // a null authorization to the projection.
                var aprovacao = !clienteMobileDto.IdServidor.Equals("novo")
                    ? null
                    : VerificarDuplicidadeDocumento(clienteMobileDto);

                // For a new customer this projected person is what gets stored. For an update it
                // only supplies the new values for AtualizarPessoa.
                var pessoaDto = PessoaMobileProjection.Morfar(clienteMobileDto, aprovacao);

                Pessoa pessoa;

                // An unknown id makes ObjectId.Parse throw, and an id with no record throws
                // "Nenhum registro localizado". Both end as ResultadoOk false.
                if (!clienteMobileDto.IdServidor.Equals("novo"))
                {
                    pessoa = PessoaRepositoryRead.FindOne(EntitySpecification<Pessoa>.PorId(ObjectId.Parse(clienteMobileDto.IdServidor)));

                    if (HelperObject.IsNull(pessoa))
                        throw new Exception("Nenhum registro localizado");

                    // An Emitente keeps its fields exactly as loaded. It still goes through Update
                    // below and is projected back to the client.
                    if (!pessoa.Is<Emitente>())
                    {
                        pessoa = pessoa.IsJuridica
                            ? pessoa.To<Juridica>().AtualizarPessoa(pessoaDto)
                            : pessoa.To<Fisica>().AtualizarPessoa(pessoaDto);
                    }

                    // Reassigned so that the response below projects the stored entity, not the
                    // object built from the mobile payload.
                    pessoaDto = pessoa;

                    _pessoaRepositoryWrite.Update(pessoa);
                }
                else
                {
                    _pessoaRepositoryWrite.Add(pessoaDto);
                }

                // The response always carries exactly one item, the saved customer, with Pagina
                // and Tamanho both 1.
                var clienteDto = ClienteMobileProjection.ProjectedAsClienteMobileDto(pessoaDto);

                resultado.Pagina = 1;
                resultado.Tamanho = 1;
                resultado.ResultadoOk = true;
                var resultadoLista = new List<BaseDto>();
                resultadoLista.Add(clienteDto);
                resultado.Lista = resultadoLista;

                return resultado;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());
                var log = LoggerFactory.CreateLog();
                log.LogError("Erro ao salvar cliente do Força de Vendas", ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;
                return resultado;
            }
        }

        /// <summary>
        /// Returns null when the document is not yet registered or when the caller allows
        /// duplicates without an authorization being created. It returns an Autorizacao when the
        /// document already exists and the client set PermitirDocumentoDuplicado. Otherwise it
        /// throws, and SalvarCliente turns that into a failed result that carries the message.
        /// </summary>
        private Autorizacao VerificarDuplicidadeDocumento(ClienteMobileDto clienteMobileDto)
        {

            // Loads every registered document on each call and compares against it in memory.
            var documentos = PessoaRepositoryRead.ObterDocumentos();

            var documento = clienteMobileDto.CpfCnpj;
            // The incoming CpfCnpj is passed through RemoveCaracteresAlfanumerico before the
            // lookup. The error message below shows it as the client sent it.
            if (!documentos.Contains(documento.RemoveCaracteresAlfanumerico()))
                return null;

            Autorizacao autorizacao = null;
            if (clienteMobileDto.PermitirDocumentoDuplicado)
                autorizacao = ObterAutorizacaoDocumentoDuplicado(clienteMobileDto);
            else
                throw new Exception($"Cliente '{clienteMobileDto.Nome}': documento {documento} já cadastrado em outra pessoa!");
            return autorizacao;
        }

        /// <summary>
        /// Records who accepted the duplicate, using NomeUsuario from the payload, together with
        /// the local time at creation and the PermitirDocumentoDuplicado right.
        /// </summary>
        private static Autorizacao ObterAutorizacaoDocumentoDuplicado(ClienteMobileDto pessoaDesserializada)
        {
            return FluentFactory<AutorizacaoFactory>.Init()
                .SetarNomeUsuario(pessoaDesserializada.NomeUsuario)
                .SetarData(DateTime.Now)
                .SetarDireito(new PermitirDocumentoDuplicado())
                .Criar();
        }

        /// <summary>
        /// Lists only active payment methods, paged by the string arguments converted the same way
        /// as in ObterProdutosEmpresa. Tamanho is the count returned on this page.
        /// </summary>
        public async Task<ResultadoDto> ObterFormasPagamento(string pagina, string tamanho)
        {
            var resultado = new ResultadoDto();

            try
            {
                var paginaPesquisa = Convert.ToInt16(pagina);
                var registrosPorPagina = Convert.ToInt32(tamanho);

                var predicate = EntitySpecification<FormaPagamento>.Ativo();
                var page = await _formaPagamentoRepositoryRead.Find(predicate, string.Empty, paginaPesquisa, registrosPorPagina);

                resultado.Pagina = Convert.ToInt16(pagina);
                resultado.Tamanho = page.Lista.Count();
                resultado.ResultadoOk = true;
                resultado.Lista = page.Lista.ProjectedAsCollectionDto().ToList();

                return resultado;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());

                var log = LoggerFactory.CreateLog();

                log.LogError($"/ObterFormasPagamento/{pagina}/{tamanho}", ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;

                return resultado;
            }
        }

        /// <summary>
        /// Expects each date as digits in day, month, year order. For example, "05032024" is
        /// rebuilt as "05/03/2024" from its two-, two- and remaining-character pieces.
        /// DateTime.Parse then reads that text under the current culture.
        /// </summary>
        public async Task<ResultadoDto> ObterMovimentosConta(string dataInicial, string dataFinal, string empresaReferencia)
        {
            var resultado = new ResultadoDto();
            try
            {
                var dataInicialTratada = DateTime.Parse($"{HelperString.CopiarTexto(dataInicial, 0, 2)}/{HelperString.CopiarTexto(dataInicial, 2, 2)}/{HelperString.CopiarTexto(dataInicial, 4, 8)}");
                var dataFinalTratada = DateTime.Parse($"{HelperString.CopiarTexto(dataFinal, 0, 2)}/{HelperString.CopiarTexto(dataFinal, 2, 2)}/{HelperString.CopiarTexto(dataFinal, 4, 8)}");

                // The range starts at midnight of the first day (Date), and the last date goes
                // through ToFinalDia before ObterSaldo is queried for the company.
                var movimentosConta = await _movimentoContaRepositoryRead.ObterSaldo(dataInicialTratada.Date, dataFinalTratada.ToFinalDia(), empresaReferencia);

                resultado.Lista = movimentosConta.ProjectedAsCollectionMobileDto();
                resultado.Pagina = 1;
                resultado.Tamanho = movimentosConta.Count();
                resultado.ResultadoOk = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());

                var log = LoggerFactory.CreateLog();

                log.LogError($"/ObterMovimentosConta/{dataInicial}/{dataFinal}/{empresaReferencia}", ex);

                resultado.Exception = ex.Message;
                resultado.ResultadoOk = false;
            }

            // Returned on both paths. On failure Lista is left unset and only Exception and
            // ResultadoOk are filled.
            return resultado;
        }

        /// <summary>
        /// Uses the same day-month-year string format for the dates as ObterMovimentosConta. It
        /// asks IFluxoCaixaAppService for one account's cash flow, not consolidated, and flattens
        /// the result into a single FluxoCaixaMobileDto.
        /// </summary>
        public ResultadoDto ObterFluxoCaixa(string dataInicial, string dataFinal, string contaReferencia, string empresaReferencia)
        {
            var resultado = new ResultadoDto();
            try
            {
                var dataInicialTratada = DateTime.Parse($"{HelperString.CopiarTexto(dataInicial, 0, 2)}/{HelperString.CopiarTexto(dataInicial, 2, 2)}/{HelperString.CopiarTexto(dataInicial, 4, 8)}");
                var dataFinalTratada = DateTime.Parse($"{HelperString.CopiarTexto(dataFinal, 0, 2)}/{HelperString.CopiarTexto(dataFinal, 2, 2)}/{HelperString.CopiarTexto(dataFinal, 4, 8)}");

                var filtroGridDto = new FluxoCaixaBaseDto()
                {
                    IdEmpresa = empresaReferencia,
                    DataInicial = dataInicialTratada.Date,
                    DataFinal = dataFinalTratada.ToFinalDia(),
                    ContaId = contaReferencia,
                    Consolidado = false
                };

                var fluxoCaixaDto = _fluxoCaixaAppService.Obter(filtroGridDto);

                // Dates become dd/MM/yyyy strings for the mobile client. Only ItensPendentes is
                // mapped, and a null sequence becomes an empty Itens list through
                // ToListEmptyWhenNull.
                var fluxoCaixaMobileDto = new FluxoCaixaMobileDto()
                {
                    DataSaldoAnterior = fluxoCaixaDto.DataSaldoAnterior.ToString("dd/MM/yyyy"),
                    SaldoAnterior = fluxoCaixaDto.Saldo,
                    Itens = fluxoCaixaDto.ItensPendentes
                        .Select(item => new FluxoCaixaItemMobileDto
                        {
                            Data = item.Data.ToString("dd/MM/yyyy"),
                            SaldoFinal = item.SaldoFinal,
                            SaldoAnterior = item.SaldoAnterior,
                            Saldo = item.Saldo,
                            Pagar = item.Pagar,
                            Receber = item.Receber
                        })
                        .ToListEmptyWhenNull()
                };

                // Lista always holds the one summary object, and the day-by-day rows sit inside
                // its Itens.
                resultado.Lista = new List<BaseDto> { fluxoCaixaMobileDto };
                resultado.Pagina = 1;
                resultado.Tamanho = 0;
                resultado.ResultadoOk = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());

                var log = LoggerFactory.CreateLog();

                log.LogError($"/ObterFluxoCaixa/{dataInicial}/{dataFinal}/{contaReferencia}/{empresaReferencia}", ex);

                resultado.Exception = ex.Message;
                resultado.ResultadoOk = false;
            }

            return resultado;
        }

        /// <summary>
        /// Passes false and the company reference to ObterContasComSaldo and returns its list
        /// unchanged. Tamanho is the list's count.
        /// </summary>
        public ResultadoDto ObterContas(string empresaReferencia)
        {
            var resultado = new ResultadoDto();
            try
            {
                var contasDto = _contaAppService.ObterContasComSaldo(false, empresaReferencia);
                
                resultado.Lista = contasDto;
                resultado.Pagina = 1;
                resultado.Tamanho = contasDto.Count();
                resultado.ResultadoOk = true;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());

                var log = LoggerFactory.CreateLog();

                log.LogError($"/ObterContas/{empresaReferencia}", ex);

                resultado.Exception = ex.Message;
                resultado.ResultadoOk = false;
            }

            return resultado;
        }

        /// <summary>
        /// Builds a sales order (DAV) from the JSON payload and stores it. Every reference the
        /// projection needs is loaded first, then the steps run in order: number, store, external
        /// request, write back to the DTO, product updates, notification. The response echoes the
        /// same DTO with the server's number, id, version, inclusion date and total filled in.
        /// </summary>
        public async Task<ResultadoDto> SalvarPedidoVenda(string pedidoVenda)
        {
            var resultado = new ResultadoDto();
            try
            {
                VerificarSistema();

                var deserialize = new JavaScriptSerializer().Deserialize<PedidoVendaMobileDto>(pedidoVenda);

                // The seller stays null unless a reference is sent and that person is a natural
                // person whose Vendedor data is not null. Any other person is silently ignored as
                // seller.
                Pessoa vendedor = null;

                if (!string.IsNullOrEmpty(deserialize.VendedorReferencia))
                {
                    var pessoaVendedor = PessoaRepositoryRead.GetById(ObjectId.Parse(deserialize.VendedorReferencia));
                    if (pessoaVendedor.IsFisica && ((Fisica)pessoaVendedor).Vendedor != null)
                        vendedor = pessoaVendedor;
                }

                // Collects the order's price table plus each item's own table, so a single GetIn
                // query loads all of them. Repeated ids are sent as they are.
                var idTabelaPreco = HelperObjectId.TryParseReferencia(deserialize.TabelaPrecoReferencia);
                var idTabelasPrecoItens = new List<ObjectId> { idTabelaPreco };
                idTabelasPrecoItens.AddRange(deserialize.Itens.Select(item => HelperObjectId.TryParseReferencia(item.TabelaPrecoReferencia)));

                var tabelasPreco = TabelaPrecoRepositoryRead.GetIn(tabelaPreco => tabelaPreco.Id, idTabelasPrecoItens);

                // The payment method is optional, and an empty reference leaves it null for the
                // projection.
                FormaPagamento formaPagamento = null;
                if (!string.IsNullOrEmpty(deserialize.FormaPagamentoReferencia))
                    formaPagamento = _formaPagamentoRepositoryRead.GetById(ObjectId.Parse(deserialize.FormaPagamentoReferencia));

                // Customer, company and user references are parsed with ObjectId.Parse. A
                // malformed id throws here, before anything is written.
                var pessoa = PessoaRepositoryRead.GetById(ObjectId.Parse(deserialize.ClienteReferencia));
                var empresa = PessoaRepositoryRead.GetById(ObjectId.Parse(deserialize.EmpresaReferencia));
                var usuario = UsuarioRepositoryRead.GetById(ObjectId.Parse(deserialize.UsuarioReferencia));
                var configuracao = _configuracaoRepositoryRead.Get(deserialize.EmpresaReferencia);

                // The default chart-of-accounts and cost-center nodes for outgoing movements come
                // from the company's financial configuration. Each is fetched by its unique code
                // and then picked out with Obter.
                var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia).Obter(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia);
                var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia).Obter(configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia);
                // Freight modality and carrier use the mobile defaults from the outgoing-movement
                // configuration, not values sent by the client.
                var fretePadrao = FluentFactory<ModalidadeFreteFactory>.Init().Criar(configuracao.Saida.ModalidadeFretePadraoMobile.Valor);
                var operacoesFiscais = _operacaoFiscalRepositoryRead.Find(EntitySpecification<OperacaoFiscal>.All());
                var transportadoraPadrao = PessoaRepositoryRead.GetById(configuracao.Saida.TransportadoraPadraoMobile.ReferenciaObjectId);

                // Asks for one account, using the configured ContaPadrao value as the query's
                // second argument. If that page is empty, the first active account is used, and
                // conta is null when none exists.
                var contaPadraoPage = await _contaRepositoryRead.Find(EntitySpecification<Conta>.All(), configuracao.Saida.ContaPadrao.Valor, 1, 1);

                var conta = contaPadraoPage.Lista.FirstOrDefault() ?? _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()).FirstOrDefault();

                // Product ids are de-duplicated, so an order with the same product on three lines
                // loads it once. OfType keeps only ProdutoEmpresa, so any other kind of entry is
                // dropped.
                var idsProdutosEmpresa = deserialize.Itens.Select(x => ObjectId.Parse(x.ProdutoEmpresaReferencia)).Distinct().ToArray();

                var produtosEmpresa = ProdutoServicoEmpresaRepositoryRead.GetById(idsProdutosEmpresa).OfType<ProdutoEmpresa>();

                // Tax rules are fetched only for the references found on the loaded products, each
                // group in one GetIn query.
                var idsTributacoesEstaduais = produtosEmpresa.Select(x => x.TributacaoEstadualReferencia);

                var tributacoesEstaduais = _tributacaoEstadualRepositoryRead.GetIn(x => x.Id, idsTributacoesEstaduais);

                var tributacoesIbsCbs = _tributacaoIbsCbsRepositoryRead.GetIn(x => x.Id, idsTributacoesEstaduais);

                var idsTributacoesFederal = produtosEmpresa.Select(x => x.TributacaoFederalReferencia);

                var tributacoesFederal = _tributacaoFederalRepositoryRead.GetIn(x => x.Id, idsTributacoesFederal);

                // Everything loaded above is handed to the projection, which assembles the
                // DocumentoAuxiliarVenda from the payload and these records.
                var dav = PedidoVendaMobileProjection.MorfarDocumentoAuxiliarVenda(deserialize, usuario.Nome, pessoa, empresa, vendedor, transportadoraPadrao, conta, planoConta, centroCusto, configuracao, fretePadrao, formaPagamento, tabelasPreco, produtosEmpresa, operacoesFiscais, tributacoesFederal, tributacoesEstaduais, tributacoesIbsCbs);

                // Numbering happens before Add so the stored record already carries its number.
                // NumerarDav also throws when no DAV sequence is configured, which stops the save
                // before anything is stored.
                NumerarDav(deserialize, configuracao, dav);

                _movimentacaoRepositoryWrite.Add(dav);

                // Runs after numbering and storing, because the request copies dav.Id, dav.Numero
                // and dav.Total.
                GerarRequisicaoExterna(dav, empresa as Emitente);

                // Copies the server-side values into the deserialized DTO, which is then returned
                // as the single result item.
                AtualizarDto(deserialize, dav);

                // Each product is written back on its own. An exception on one product is
                // swallowed, so the rest are still updated and the order still counts as saved.
                foreach (var produtoEmpresa in produtosEmpresa)
                {
                    try
                    {
                        _produtoServicoEmpresarRepositoryWrite.Update(produtoEmpresa);
                    }
                    catch (Exception)
                    {
                        
                    }
                }

                resultado.Pagina = 1;
                resultado.Tamanho = 1;
                resultado.ResultadoOk = true;
                var resultadoLista = new List<BaseDto> { deserialize };
                resultado.Lista = resultadoLista;

                // Publishes the new-order message once the response is fully built.
                NotificarPedido(dav);

                return resultado;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());
                var log = LoggerFactory.CreateLog();
                log.LogError("Erro ao salvar pedido de venda do Força de Vendas", ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;
                return resultado;
            }
        }

        /// <summary>
        /// Builds a notification for the new order and publishes it through IEventPublisher as a
        /// MensagemRequest. The title depends on OrigemPedirMenu, and the message targets the
        /// outgoing-movement list view for the order's company.
        /// </summary>
        private void NotificarPedido(Movimentacao dav)
        {
            var mensagem = new NotificacaoMensagem(
                dav.Id.ToStringEmptyWhenDefault(),
                dav.OrigemPedirMenu ? "Pedir Menu - Novo pedido" : "Força de vendas - Novo pedido",
                "Novo pedido recebido",
                "Número do pedido:  " + dav.Numero,
                dav.DataHoraEmissao,
                dav.Empresa.PessoaReferencia.ToStringEmptyWhenDefault(),
                TipoMensagemNotificacao.MovimentacaoSaidaLista,
                string.Empty,
                string.Empty,
                "MovimentacaoSaidaListaView",
                string.Empty,
                false);
            
            _eventPublisher.Publish(new MensagemRequest(mensagem));
        }

        /// <summary>
        /// Copies the server-side fields from the saved DAV into the mobile DTO: number, id as a
        /// string, version, inclusion date and total.
        /// </summary>
        private static void AtualizarDto(PedidoVendaMobileDto deserialize, Movimentacao dav)
        {
            deserialize.Numero = dav.Numero;
            deserialize.Id = dav.Id.ToStringEmptyWhenDefault();
            deserialize.Versao = dav.Versao;
            deserialize.DataInclusao = dav.DataInclusao;
            deserialize.Total = dav.Total;
        }

        /// <summary>
        /// A DAV sequence must be configured even when the order is not new, because the check
        /// comes first. Only a transient DTO draws the next value from the sequence. An existing
        /// order keeps whatever number the projection gave it.
        /// </summary>
        private void NumerarDav(EntityBaseDto deserialize, Configuracao configuracao, Movimentacao dav)
        {
            if (string.IsNullOrEmpty(configuracao.Saida.SequenciaMovimentacaoDav.Referencia))
            {
                throw new Exception("Sequência de numeração para DAV não encontrada!");
            }

            if (deserialize.IsTransient())
            {
                dav.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));
            }
        }

        /// <summary>
        /// Acts only when the company's main national address is in the state "SC". For any other
        /// state it returns without writing.
        /// </summary>
        private void GerarRequisicaoExterna(Movimentacao dav, Emitente empresa)
        {
            if (!empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.Equals("SC")) return;

            // Records the DAV as an external request with origin "Mobile" and then writes the
            // PAF-ECF D records for it. A failure here is logged and not rethrown, so the order
            // already stored stays saved.
            try
            {
                var requisicaoExterna = RequisicaoExterna.Criar()
                    .ComEmpresaReferencia(empresa.Id)
                    .ComDataHora(dav.DataHoraEmissao)
                    .ComMovimentacaoReferencia(dav.Id)
                    .ComNumeroDav(dav.Numero)
                    .ComOrigem("Mobile")
                    .ComTotal(dav.Total);

                _requisicaoExternaRepositoryWrite.Add(requisicaoExterna);
                _registroPafEcfRepositoryWrite.GerarRegistrosD(dav);
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Falha ao gerar requisição externa: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Looks up a movement by number among DAV-origin movements only. A record that is not a
        /// DocumentoAuxiliarVenda becomes null through the "as" cast and is reported as not found.
        /// </summary>
        public ApiData<PedidoVendaMobileDto> ObterPedido(long numero, string idEmpresa)
        {
            var response = new ApiData<PedidoVendaMobileDto>();
            try
            {
                var movimentacao = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorOrigem(MovimentacaoSpecification.PorNumero(EntitySpecification<Movimentacao>.All(), numero), OrigemMovimentacao.OrigemDav)) as DocumentoAuxiliarVenda;
                if (HelperObject.IsNull(movimentacao))
                {
                    throw new Exception($"Pedido de venda #{numero} não encontrado.");
                }

                // Payment and receipt data are filled in on the movement before projection, so the
                // returned DTO includes them.
                _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(movimentacao);

                response.Data = PedidoVendaMobileProjection.ProjectedAsPedidoVendaMobileDto(movimentacao);
            }
            catch (Exception ex)
            {
                // Errors here are not logged. Only the message is returned, and Data keeps its
                // default value.
                response.Exception = ex.Message;
            }

            return response;
        }
    }
}
