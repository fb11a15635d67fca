/*
 * A WCF service for product and service records that adds no logic of its own. Each operation
 * forwards its arguments to the injected application service and hands back whatever that returns.
 * Most calls also pass the injected caller identity, while a few pass only its company id or user
 * name, or no identity at all. Access is declared per operation through Permissao demands carrying
 * a Modulo and Direito pair. Synchronous application methods are either called inline or wrapped
 * in a task and awaited.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using MelriRa.Distributed.Wcf.Main.Contracts;
using System.Security.Permissions;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    /// PerCall creates a new service instance for every request, so ConcurrencyMode.Multiple never
    /// has two requests running on one instance. ApplicationErrorHandler and Protected apply to the
    /// whole class, on top of the per-operation Permissao demands.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ProdutoServicoModuleService : IProdutoServicoModuleService, IAdicionar<ProdutoServicoEmpresaDto>,
        IAtualizar<ProdutoServicoEmpresaDto>, IPesquisaAtivosInativosCustom,
        IReferenciaAdicionarService<ProdutoServicoEmpresaDto>, IReferenciaAtualizarService<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// Every operation is delegated to this dependency; the service itself never reads or
        /// changes data.
        /// </summary>
        private readonly IProdutoServicoAppService _produtoServicoAppService;

        /// <summary>
        /// The caller's identity, forwarded so the application layer can act for that user; some
        /// operations hand over only IdEmpresa or NomeUsuario from it.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// Both dependencies are stored as given with no null check, so a missing one only surfaces
        /// when an operation first uses it.
        /// </summary>
        public ProdutoServicoModuleService(IProdutoServicoAppService produtoServicoAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _produtoServicoAppService = produtoServicoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Adding demands Direito 2 on Modulo 11, updating uses 3, and the searches and lookups use
        /// 1; these values come only from the attributes and nothing here checks them.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 2)]
        public async Task<ProdutoServicoEmpresaDto> AdicionarAsync(ProdutoServicoEmpresaDto dto)
        {
            // Awaiting instead of returning the task means an exception from Adicionar is rethrown
            // inside this method's own task.
            return await _produtoServicoAppService.Adicionar(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 3)]
        public async Task<ProdutoServicoEmpresaDto> AtualizarAsync(ProdutoServicoEmpresaDto dto)
        {
            return await _produtoServicoAppService.Atualizar(dto, _usuarioIdentity);
        }

        /// <summary>
        /// The active and inactive searches share the same PesquisaDto input and the same demand,
        /// differing only in which application method receives the query.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(PesquisaDto pesquisa)
        {
            return await _produtoServicoAppService.PesquisarAtivos(pesquisa, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(PesquisaDto pesquisa)
        {
            return await _produtoServicoAppService.PesquisarInativos(pesquisa, _usuarioIdentity);
        }

        /// <summary>
        /// No Permissao attribute is placed on this operation, unlike the add and update operations
        /// around it.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> ObterDtoAsync()
        {
            return await _produtoServicoAppService.ObterDto(_usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public Task<ProdutoServicoEmpresaDto> AtualizarDtoAsync(ProdutoServicoEmpresaDto dto)
        {
            // The task is returned without async/await, so an exception thrown synchronously by
            // AtualizarDto reaches the caller directly rather than as a faulted task; the identity
            // goes before the dto here, the reverse of most calls.
            return _produtoServicoAppService.AtualizarDto(_usuarioIdentity, dto);
        }

        /// <summary>
        /// Takes only the filter; CalcularPrecoPorProdutoEmpresa below takes a list of ids with the
        /// same filter type and returns full product records instead of item dtos.
        /// </summary>
        public async Task<IEnumerable<AlteracaoPrecoItemDto>> CalcularPrecoAsync(FiltroAlteracaoDto filtroAlteracaoDto)
        {
            return await _produtoServicoAppService.CalcularPreco(filtroAlteracaoDto, _usuarioIdentity);
        }

        public async Task<IEnumerable<ProdutoServicoEmpresaDto>> CalcularPrecoPorProdutoEmpresa(
            string[] idProdutoServicoEmpresa, FiltroAlteracaoDto filtroAlteracaoDto)
        {
            return
                await
                    _produtoServicoAppService.CalcularPrecoPorProdutoEmpresa(idProdutoServicoEmpresa,
                        filtroAlteracaoDto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 3)]
        public void AtualizarPrecosAsync(IEnumerable<PrecoDto> dtos)
        {
            // The whole price collection goes over in one call together with the caller identity;
            // the operation returns nothing to the client.
            _produtoServicoAppService.AtualizarPrecos(dtos, _usuarioIdentity);
        }

        /// <summary>
        /// Looks up by a free-form informacao string with the caller identity and returns one
        /// record, while the ParaConferenciaEstoque variant below returns a sequence for the same
        /// kind of input.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaPorIdentificador(string informacao)
        {
            return _produtoServicoAppService.ObterProdutoServicoEmpresaPorIdentificador(informacao, _usuarioIdentity);
        }

        /// <summary>
        /// The params array lets callers pass ids one by one, as an array, or not at all; the array
        /// is forwarded unchanged after the identity.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorId(
            params string[] produtoServicoEmpresaId)
        {
            return _produtoServicoAppService.ObterProdutoServicoEmpresaPorId(_usuarioIdentity, produtoServicoEmpresaId);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorIdentificadorParaConferenciaEstoque(
            string informacao)
        {
            return
                _produtoServicoAppService.ObterProdutoServicoEmpresaPorIdentificadorParaConferenciaEstoque(informacao,
                    _usuarioIdentity);
        }

        /// <summary>
        /// The application method is synchronous, so it is queued with Task.Factory.StartNew and
        /// awaited; the terminal and label queries that follow use the same wrapping and likewise
        /// take a price table id.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<IEnumerable<ProdutoServicoGeradorArquivoBalancaDto>> ObterProdutoServicoEmpresaPesaveis(
            string idTabelaPreco)
        {
            return
                await
                    Task.Factory.StartNew(
                        () => _produtoServicoAppService.ObterProdutoServicoEmpresaPesaveis(_usuarioIdentity, idTabelaPreco));
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<IEnumerable<ProdutoTerminalConsultaDto>> ObterProdutoServicoEmpresaTerminalConsulta(
            string idTabelaPreco)
        {
            return
                await
                    Task.Factory.StartNew(
                        () =>
                            _produtoServicoAppService.ObterProdutoServicoEmpresaTerminalConsulta(_usuarioIdentity,
                                idTabelaPreco));
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<IEnumerable<ProdutoServicoGeradorArquivoEtiquetaDto>> ObterProdutoServicoEmpresaEtiquetas(
            string idTabelaPreco)
        {
            return
                await
                    Task.Factory.StartNew(
                        () => _produtoServicoAppService.ObterProdutoServicoEmpresaEtiquetas(_usuarioIdentity, idTabelaPreco));
        }

        /// <summary>
        /// Nothing is returned, so the only result a client can observe is an exception raised by
        /// ValidarIdentificador; no identity is passed here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public void ValidarIdentificador(string idProdutoServico, string identificador)
        {
            _produtoServicoAppService.ValidarIdentificador(idProdutoServico, identificador);
        }

        /// <summary>
        /// Works from the dto the client sends and passes no caller identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public ProdutoServicoEmpresaOutrasInformacoesDto ObterOutrasInformacoes(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            return _produtoServicoAppService.ObterOutrasInformacoes(produtoServicoEmpresaDto);
        }

        /// <summary>
        /// The date range is forwarded as given; this layer does not check that dataInicial comes
        /// before dataFinal.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> ObterHistoricosMovimentacaoProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, DateTime dataInicial, DateTime dataFinal)
        {
            return _produtoServicoAppService.ObterHistoricosMovimentacaoProdutoServicoEmpresa(produtoServicoEmpresaDto, dataInicial, dataFinal);
        }

        /// <summary>
        /// Keyed by a stock reference string instead of a dto, with the same date range forwarded
        /// unchecked.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public IEnumerable<HistoricoEstoqueMovimentacaoDto> ObterHistoricosEstoqueMovimentacao(string estoqueReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return _produtoServicoAppService.ObterHistoricosEstoqueMovimentacao(estoqueReferencia, dataInicial, dataFinal);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<IEnumerable<string>> ObterPrecosEPharma()
        {
            // Only the company id from the identity is passed, not the whole identity.
            return await _produtoServicoAppService.ObterPrecosEPharma(_usuarioIdentity.IdEmpresa);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task AjustarEstoque(string idProdutoEmpresa, decimal quantidade)
        {
            // AjustarEstoque runs on the thread pool through Task.Run, and only the user name from
            // the identity goes along with the quantity; the awaited task completes when the
            // adjustment returns.
            await Task.Run(() => _produtoServicoAppService.AjustarEstoque(idProdutoEmpresa, quantidade, _usuarioIdentity.NomeUsuario));
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task AjustarEstoqueGrade(string idProdutoEmpresa, EstoqueDto grade)
        {
            // The grade variant passes the full identity and an EstoqueDto instead of a single
            // decimal quantity.
            await Task.Run(() => _produtoServicoAppService.AjustarEstoqueGrade(idProdutoEmpresa, grade, _usuarioIdentity));
        }

        /// <summary>
        /// Reading and saving this balance both demand Direito 3, unlike the other lookups here,
        /// which use 1; reading passes no identity while saving does.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 3)]
        public async Task<SaldoIcmsStRetidoDto> ObterSaldoIcmsStRetido(string produtoEmpresaReferencia)
        {
            return await _produtoServicoAppService.ObterSaldoIcmsStRetido(produtoEmpresaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 3)]
        public async Task SalvarSaldoIcmsStRetido(SaldoIcmsStRetidoDto dto)
        {
            await _produtoServicoAppService.SalvarSaldoIcmsStRetido(dto, _usuarioIdentity);
        }

        /// <summary>
        /// No Permissao demand here; the synchronous cost lookup is wrapped in StartNew and
        /// receives the ids together with the identity.
        /// </summary>
        public async Task<IEnumerable<MateriaPrimaCustoDto>> ObterCustosMateriasPrimas(
            IEnumerable<string> materiasPrimas)
        {
            return await Task.Factory
                .StartNew(() => _produtoServicoAppService.ObterCustosMateriasPrimas(materiasPrimas, _usuarioIdentity));
        }

        /// <summary>
        /// Passes only the reference, without identity, and returns the record produced by the
        /// wrapped synchronous call.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> AtualizarCustosMateriasPrimas(string produtoEmpresaReferencia)
        {
            return
                await
                    Task.Factory.StartNew(
                        () => _produtoServicoAppService.AtualizarCustosMateriasPrimas(produtoEmpresaReferencia));
        }

        /// <summary>
        /// Runs synchronously; the reference list, the origin and destination records and the
        /// quantity are forwarded unchanged with the identity, and the records returned by the
        /// application layer go back to the client.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> AtualizarMateriasPrimas(List<string> produtosEmpresaReferencia,
            ProdutoServicoEmpresaDto materiaPrimaOrigem, ProdutoServicoEmpresaDto materiaPrimaDestino, decimal quantidade)
        {
            return
                _produtoServicoAppService.AtualizarMateriasPrimas(produtosEmpresaReferencia, materiaPrimaOrigem,
                    materiaPrimaDestino, quantidade, _usuarioIdentity);
        }

        /// <summary>
        /// Demands Modulo 117 instead of 11; the three IMendes operations and the code lookup that
        /// follow demand Modulo 124.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 117, Direito = 1)]
        public async Task<IEnumerable<ConsultaProdutoDto>> ObterConsultasProduto()
        {
            return await Task.Factory.StartNew(() => _produtoServicoAppService.ObterConsultasProduto(_usuarioIdentity));
        }

        [Permissao(SecurityAction.Demand, Modulo = 124, Direito = 1)]
        public async Task<IEnumerable<ConsultaProdutoIMendesDto>> ObterConsultasProdutoIMendes()
        {
            return await Task.Factory.StartNew(() => _produtoServicoAppService.ObterConsultasProdutoIMendes(_usuarioIdentity));
        }

        [Permissao(SecurityAction.Demand, Modulo = 124, Direito = 1)]
        public async Task<IEnumerable<ConsultaProdutoIMendesDto>> ObterProdutosSimulacaoIMendes()
        {
            return await Task.Factory.StartNew(() => _produtoServicoAppService.ObterProdutosSimulacaoIMendes(_usuarioIdentity));
        }

        [Permissao(SecurityAction.Demand, Modulo = 124, Direito = 1)]
        public async Task<IEnumerable<ProdutoSimulacaoTributacaoDto>> ObterProdutosSimulacaoTributacao(IEnumerable<string> idsProdutoEmpresa)
        {
            return await Task.Factory.StartNew(() => _produtoServicoAppService.ObterProdutosSimulacaoTributacao(_usuarioIdentity, idsProdutoEmpresa));
        }

        /// <summary>
        /// A synchronous lookup under Modulo 124 that passes the free-form informacao string and
        /// the caller identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 124, Direito = 1)]
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosServicosPorCodigoInternoOuCodigoBarrasOuCodigoIMendes(string informacao)
        {
            return _produtoServicoAppService.ObterProdutosServicosPorCodigoInternoOuCodigoBarrasOuCodigoIMendes(informacao, _usuarioIdentity);
        }

        /// <summary>
        /// Takes a dto and runs synchronously, whereas the variant below takes only an id and
        /// awaits an asynchronous application call.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaListasPreenchidas(ProdutoServicoEmpresaDto dto)
        {
            return _produtoServicoAppService.ObterProdutoServicoEmpresaListasPreenchidas(dto, _usuarioIdentity);
        }

        [Permissao(SecurityAction.Demand, Modulo = 11, Direito = 1)]
        public async Task<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaListasPreenchidasPorId(string idProdutoServicoEmpresa)
        {
            return
                await _produtoServicoAppService.ObterProdutoServicoEmpresaListasPreenchidasPorId(idProdutoServicoEmpresa,
                    _usuarioIdentity);
        }

        /// <summary>
        /// Handles params the same way as ObterProdutoServicoEmpresaPorId, but the ids are
        /// forwarded as produtoServicoId values after the identity.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorIdProdutoServico(params string[] produtoServicoId)
        {
            return _produtoServicoAppService.ObterProdutoServicoEmpresaPorIdProdutoServico(_usuarioIdentity, produtoServicoId);
        }

        /// <summary>
        /// Neither this nor ObterProdutosProduzidos below passes an identity or carries a Permissao
        /// demand.
        /// </summary>
        public IEnumerable<ProdutoServicoImagemDto> ObterImagens(IEnumerable<string> idsProdutosServicos)
        {
            return _produtoServicoAppService.ObterImagens(idsProdutosServicos);
        }

        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosProduzidos(string produtoEmpresaReferencia)
        {
            return _produtoServicoAppService.ObterProdutosProduzidos(produtoEmpresaReferencia);
        }

        /// <summary>
        /// Demands Modulo 166 and, unlike ObterProdutosProduzidos, passes the caller identity.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 166, Direito = 1)]
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosProduzidosPorMateriaPrima(string produtoEmpresaReferencia)
        {
            return _produtoServicoAppService.ObterProdutosProduzidosPorMateriaPrima(produtoEmpresaReferencia, _usuarioIdentity);
        }

        /// <summary>
        /// Returns a dictionary with string keys and one TributacaoEstadualDto per entry, built by
        /// the application layer from the given ids and the identity.
        /// </summary>
        public Dictionary<string, TributacaoEstadualDto> ObterProdutoServicoEmpresaPorIdProdutoServicoComTributacoesEstaduaisPreenchidas(
            params string[] idsProdutosServicos)
        {
            return _produtoServicoAppService.ObterProdutoServicoEmpresaPorIdProdutoServicoComTributacoesEstaduaisPreenchidas(_usuarioIdentity, idsProdutosServicos);
        }

        /// <summary>
        /// Returns a sequence of summary dtos rather than the paged result of the active and
        /// inactive searches, and has no Permissao demand.
        /// </summary>
        public IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicos(PesquisaDto pesquisaDto)
        {
            return _produtoServicoAppService.ObterProdutosServicos(pesquisaDto, _usuarioIdentity);
        }
    }
}
