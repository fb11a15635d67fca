/*
 * Serves searches over stored movements and builds movement items for the signed-in user's
 * company; this class is declared partial. The constructor stores the injected repositories and
 * services in readonly fields, and each method reads only the fields it needs. Both searches
 * follow the same path: read codes from the request DTO, turn them into lookup objects and an
 * ordering expression, query the movement read repository with a specification scoped to the
 * user's company, then project the result page into a page DTO. Item creation loads the referenced
 * product and the user's configuration first, then passes both to PreencherItemDto on a separate
 * task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.NormasTributarias;
using MelriRa.Infrastructure.Crosscutting.Model.NotasFiscais;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesGeraisMovimentacao.ClassificacoesMovimentacaoEntradaProdutoServico;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesGeraisMovimentacao.RemessasRetornos;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SegmentacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Model.TiposDocumentoMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoEntradaAppService : IMovimentacaoEntradaAppService
    {
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Filled from the constructor parameter named contaRepositoryRead, while
        /// _contaRepositoryRead below is filled from contaRepositoryRead1, so the two fields can
        /// hold different instances of the same interface.
        /// </summary>
        private readonly IContaRepositoryRead _contaRepositoryBaseRead;
        private readonly IRepositoryRead<SequenciaMovimentacao> _sequenciaMovimentacaoRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly INotaFiscalEletronicaEntradaAppService _notaFiscalEletronicaEntradaAppService;
        private readonly ICompraAppService _compraAppService;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly INaturezaOperacaoRepositoryRead _naturezaOperacaoRepositoryRead;
        private readonly IPessoaAppService _pessoaAppService;
        private readonly IRepositoryRead<UnidadeMedida> _unidadeMedidaRepositoryRead;
        private readonly IRepositoryRead<Devolucao> _devolucaoRepositoryRead;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IManifestacaoDestinatarioService _manifestacaoDestinatarioService;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead _relacaoProdutoServicoEmpresaFornecedorRepositoryRead;



        /// <summary>
        /// The parameter order (plano de conta before centro de custo) differs from the field
        /// order, but each assignment matches by name. The constructor has no null checks, so a
        /// null dependency only shows up when a method uses it.
        /// </summary>
        public MovimentacaoEntradaAppService(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IContaRepositoryRead contaRepositoryRead,
            IRepositoryRead<SequenciaMovimentacao> sequenciaMovimentacaoRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            ITributacaoFederalRepositoryRead tributacaoFederalRepositoryRead,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            INotaFiscalEletronicaEntradaAppService notaFiscalEletronicaEntradaAppService,
            ICompraAppService compraAppService,
            IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
            INaturezaOperacaoRepositoryRead naturezaOperacaoRepositoryRead,
            IPessoaAppService pessoaAppService,
            IRepositoryRead<UnidadeMedida> unidadeMedidaRepositoryRead,
            IRepositoryRead<Devolucao> devolucaoRepositoryRead,
            ITanqueRepositoryRead tanqueRepositoryRead,
            IContaRepositoryRead contaRepositoryRead1,
            IManifestacaoDestinatarioService manifestacaoDestinatarioService,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead relacaoProdutoServicoEmpresaFornecedorRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _contaRepositoryBaseRead = contaRepositoryRead;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _notaFiscalEletronicaEntradaAppService = notaFiscalEletronicaEntradaAppService;
            _compraAppService = compraAppService;
            _formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
            _naturezaOperacaoRepositoryRead = naturezaOperacaoRepositoryRead;
            _pessoaAppService = pessoaAppService;
            _unidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
            _devolucaoRepositoryRead = devolucaoRepositoryRead;
            _tanqueRepositoryRead = tanqueRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead1;
            _manifestacaoDestinatarioService = manifestacaoDestinatarioService;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _relacaoProdutoServicoEmpresaFornecedorRepositoryRead = relacaoProdutoServicoEmpresaFornecedorRepositoryRead;
        }

        /// <summary>
        /// Reads filters from pesquisaDto.Informacao, runs one paged query scoped to
        /// usuarioIdentity.IdEmpresa, and returns the page with its movements projected to base
        /// DTOs.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarMovimentacaoAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // The cast uses "as", so if Informacao is not a PesquisaMovimentacaoDto, dto is null
            // and the next line throws a NullReferenceException.
            var dto = pesquisaDto.Informacao as PesquisaMovimentacaoDto;

            var situacaoDocumento = SituacoesMovimentacao.ObterPorCodigo(dto.Situacao.Codigo);
            var origemPesquisa = OrigensPesquisaMovimentacao.ObterPorCodigo(dto.Origem.Codigo);
            var statusOs = StatusDocumentosAuxiliaresOrdensServicos.Todos;

            var expressaoOrdenacao = RetornarOrdenacao(dto.Ordenacao);

            // The second argument here is dto.Informacao, while the advanced search passes
            // dto.Numero in that position. The page size is cast to int before the call, and the
            // sort direction comes from dto.Ordenacao.SortType while the sort key comes from
            // RetornarOrdenacao.
            var pagina =
                await
                _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.ObterSpecification(situacaoDocumento, origemPesquisa, statusOs, usuarioIdentity.IdEmpresa), dto.Informacao,
                    pesquisaDto.Pagina, (int)pesquisaDto.Tamanho, dto.Ordenacao.SortType,
                    expressaoOrdenacao);




            // The page metadata and the projected list are combined here, so the returned page
            // holds DTOs instead of Movimentacao entities.
            return PaginaProjection.ProjectedAsDto(pagina,
                MovimentacaoProjection.ProjectedAsCollectionBaseDto(pagina.Lista));
        }

        /// <summary>
        /// Extends the basic search with a number search mode, a date range, a person, a number and
        /// series, and an optional filter on the segment of the sending person.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancadaMovimentacaoAsync(PesquisaDto pesquisaDto,
            IUsuarioIdentity usuarioIdentity)
        {
            var dto = pesquisaDto.Informacao as PesquisaAvancadaMovimentacaoDto;

            var situacaoDocumento = SituacoesMovimentacao.ObterPorCodigo(dto.Situacao.Codigo);
            var origemPesquisa = OrigensPesquisaMovimentacao.ObterPorCodigo(dto.Origem.Codigo);
            var statusOs = StatusDocumentosAuxiliaresOrdensServicos.Todos;
            // The number search mode is looked up from its code and is passed to the specification
            // together with dto.Numero and dto.Serie.
            var opcaoBuscaNumero =
                TiposBuscaNumero.ObterPorCodigo(dto.TipoBuscaNumero.Codigo);
            var expressaoOrdenacao = RetornarOrdenacao(dto.Ordenacao);
            // This list stays empty unless a segmentation is chosen; the empty list is still
            // passed to the specification.
            var idRemetente = new List<string>();
            // When TipoSegmentacao.Id is set, every person in that segment is loaded and their ids
            // are collected as strings. For example, a segment with three people adds three id
            // strings. The person query runs synchronously, before the movement query.
            if (!dto.TipoSegmentacao.Id.IsObjectIdDefaultOrEmpty())
            {
                idRemetente.AddRange(_pessoaRepositoryRead.Find(PessoaSpecifications.TipoSegmentacao(dto.TipoSegmentacao.Id))
                    .Select(x => x.Id.ToString()));
            }

            // The specification gets the situation, origin, status, number mode, date range,
            // person id, company, number, series and collected sender ids, in that order, so the
            // order must match ObterAvancadoSpecification's parameter list.
            var pagina =
                await
                _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.ObterAvancadoSpecification(situacaoDocumento, origemPesquisa, statusOs,
                        opcaoBuscaNumero, dto.DataInicial, dto.DataFinal,dto.PessoaDto.Id,usuarioIdentity.IdEmpresa, dto.Numero,dto.Serie,idRemetente), dto.Numero, pesquisaDto.Pagina, (int)pesquisaDto.Tamanho,
                    dto.Ordenacao.SortType, expressaoOrdenacao);

            return PaginaProjection.ProjectedAsDto(pagina,
                MovimentacaoProjection.ProjectedAsCollectionBaseDto(pagina.Lista));
        }

        /// <summary>
        /// Maps a sort code to the key to sort by. Each ascending code and its descending code
        /// share one key, because the direction is applied separately through SortType. For
        /// example, DataEmissaoDescendente returns x =&gt; x.DataHoraEmissao, and the descending
        /// order comes from the sort type.
        /// </summary>
        private static System.Linq.Expressions.Expression<Func<Movimentacao, object>> RetornarOrdenacao(
            OrdenacaoDto ordenacao)
        {
            switch (ordenacao.Codigo)
            {
                case (int)TipoOrdenacao.DataEmissao:
                case (int) TipoOrdenacao.DataEmissaoDescendente:
                    return x => x.DataHoraEmissao;
                case (int) TipoOrdenacao.NomePessoa:
                case (int) TipoOrdenacao.NomePessoaDescendente:
                    return x => x.Pessoa.Nome;
                // Any code not listed above, including unknown ones, sorts by Numero.
                default:
                    return x => x.Numero;
            }
        }

        /// <summary>
        /// Builds the returned item from the request item, the product named by
        /// ProdutoServicoEmpresaReferencia, and the configuration for usuarioIdentity.
        /// </summary>
        public async Task<ItemDto> CriarItemMovimentacao(ItemDto itemDto, IUsuarioIdentity usuarioIdentity)
        {
            // Both lookups run synchronously on the calling thread before any task is started.
            var produtoServicoEmpresa =
                _produtoServicoEmpresaRepositoryRead.FindOne(
                    EntityBaseSpecification<ProdutoServicoEmpresa>.PorId(itemDto.ProdutoServicoEmpresaReferencia));
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            // Only PreencherItemDto runs inside the task started by Task.Factory.StartNew. If it
            // throws, the exception is raised at this await.
            var itemDtoRetorno = await Task.Factory.StartNew(() => PreencherItemDto(itemDto,configuracao,produtoServicoEmpresa,usuarioIdentity));
            return itemDtoRetorno;
        }

    }
}
