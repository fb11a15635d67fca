/*
 * Application service for disassembly orders. It turns DTOs into `OrdemDesmontagem` aggregates
 * through projections and writes them with the write repository. It loads stored orders through
 * the read repository and projects results back to DTOs. Creation takes a new number from a
 * sequence tied to the user's company. Update, status history, conclusion and disassembly each
 * load or build the aggregate, call one of its domain methods, then persist it. Two read-only
 * methods collect the raw materials from the disassembled product's technical sheet and look up
 * the matching company products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;


namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    public class OrdemDesmontagemAppService : IOrdemDesmontagemAppService
    {
        /// <summary>
        /// Read side: `GetById`, `Find` and `ObterProdutosEmpresa` all go through this repository,
        /// while the write repository is used only for `AddAsync` and `UpdateAsync`.
        /// </summary>
        private readonly IOrdemDesmontagemRepositoryRead _ordemDesmontagemRepositoryRead;
        private readonly IRepositoryWrite<OrdemDesmontagem> _ordemDesmontagemRepositoryWrite;
        /// <summary>
        /// Used only by `GerarNumeroOrdemDesmontagem` to draw the next order number.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        /// <summary>
        /// Resolves the raw-material references of a technical sheet into company product records
        /// for `ObterOrdemDesmontagemDto` and `ObterDesmontagem`.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public OrdemDesmontagemAppService(IOrdemDesmontagemRepositoryRead ordemDesmontagemRepositoryRead,
                                    IRepositoryWrite<OrdemDesmontagem> ordemDesmontagemRepositoryWrite,
                                    ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
                                    IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _ordemDesmontagemRepositoryRead = ordemDesmontagemRepositoryRead;
            _ordemDesmontagemRepositoryWrite = ordemDesmontagemRepositoryWrite;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        /// <summary>
        /// Creates an order from a DTO that has no id yet; a DTO that already has one fails the
        /// assertion. The number is assigned to the DTO before `Morfar`, so the aggregate is built
        /// and stored with it. After saving, the disassembled product's company data is loaded and
        /// attached so the returned DTO carries it.
        /// </summary>
        public async Task<OrdemProducaoDesmontagemDto> Adicionar(OrdemProducaoDesmontagemDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(OrdemProducaoDesmontagemDto).Name);
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(),
                                                string.Format(Resources.Messages.exception_Invalido, typeof(OrdemProducaoDto).Name));

            // The sequence is read with the user's company id, so numbering follows that company's
            // sequence.
            dto.Numero = GerarNumeroOrdemDesmontagem(usuarioIdentity.IdEmpresa.TryParseReferencia());
            var ordemDesmontagem = OrdemDesmontagemProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            await _ordemDesmontagemRepositoryWrite.AddAsync(ordemDesmontagem);

            // Only the single disassembled product is requested, wrapped in a one-element list.
            var produtosEmpresa = _ordemDesmontagemRepositoryRead.ObterProdutosEmpresa(new List<ObjectId> { ordemDesmontagem.ProdutoDesmontadoReferencia });

            ordemDesmontagem.PreencherProdutosEmpresa(produtosEmpresa);

            return OrdemDesmontagemProjection.ProjectedAsDto(ordemDesmontagem);
        }

        /// <summary>
        /// Updates an existing order; a DTO without an id fails the assertion. The stored order is
        /// loaded and given the incoming values through its `Atualizar`, while the instance written
        /// and returned is the one built from the DTO.
        /// </summary>
        public async Task<OrdemProducaoDesmontagemDto> Atualizar(OrdemProducaoDesmontagemDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "OrdemDesmontagemDto");
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(),
                                                 string.Format(Resources.Messages.exception_Invalido, "OrdemProducaoDto"));

            var ordemProducao = OrdemDesmontagemProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
            var ordemProducaoRepositorio = _ordemDesmontagemRepositoryRead.GetById(dto.Id.TryParseReferencia());
            ordemProducaoRepositorio.Atualizar(ordemProducao);
            await _ordemDesmontagemRepositoryWrite.UpdateAsync(ordemProducao);
            return OrdemDesmontagemProjection.ProjectedAsDto(ordemProducao);
        }

        /// <summary>
        /// Advanced search. `Informacao` is cast with `as`, so a payload of another type yields
        /// null and the next line throws. Results are sorted descending, and the entered number is
        /// also passed as the search text.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var informacao = pesquisaDto.Informacao as PesquisaAvancadaOrdemProducaoDto;
            var situacaoMovimentacao = SituacoesMovimentacao.ObterPorCodigo(informacao.Situacao.Codigo);
            var tipoBuscaNumero = TiposBuscaNumero.ObterPorCodigo(informacao.TipoBuscaNumero.Codigo);

            var paginaTipoVenda =
                await
                    _ordemDesmontagemRepositoryRead.Find(OrdemDesmontagemSpecification.ObterAvancadoSpecification(situacaoMovimentacao, tipoBuscaNumero, informacao.Numero, informacao.DataInicial, informacao.DataFinal, informacao.Produto, informacao.DescricaoOrdem, usuarioIdentity.IdEmpresa),
                    informacao.Numero, pesquisaDto.Pagina, pesquisaDto.Tamanho, SortType.Descending);

            return PaginaProjection.ProjectedAsDto(paginaTipoVenda, OrdemDesmontagemProjection.ProjectedAsCollectionDto(paginaTipoVenda.Lista));
        }

        /// <summary>
        /// Simple search: a company filter for the user's company is combined with a status filter,
        /// and the payload's own text becomes the free-text term.
        /// </summary>
        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var informacao = pesquisa.Informacao as PesquisaIndustriaDto;
            var entity = OrdemDesmontagemSpecification.PorSituacao(EntityBaseEmpresaSpecification<OrdemDesmontagem>.PorEmpresa(usuarioIdentity.IdEmpresa), informacao.Situacao.Codigo);
            return await Pesquisar(entity, informacao.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Shared paging helper, defaulting to page 1 with 30 items and ordering ascending by order
        /// number.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<OrdemDesmontagem> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var paginaOrdemProducaoDesmontagem =
                await _ordemDesmontagemRepositoryRead.Find(specification, informacao, pagina, tamanho,
                SortType.Ascending, item => item.Numero);

            return PaginaProjection.ProjectedAsDto(paginaOrdemProducaoDesmontagem,
                                                    OrdemDesmontagemProjection.ProjectedAsCollectionDto(paginaOrdemProducaoDesmontagem.Lista));
        }

        /// <summary>
        /// Appends a status history entry to the order named in the DTO, persists the whole
        /// aggregate and returns it projected.
        /// </summary>
        public async Task<OrdemProducaoDesmontagemDto> AdicionarSituacao(HistoricoIndustriaDto historicoIndustriaDto)
        {
            AssertionConcern.AssertArgumentNotNull(historicoIndustriaDto, "HistoricoIndustriaDto");
            var ordemProducao =
                _ordemDesmontagemRepositoryRead.GetById(historicoIndustriaDto.OrdemProducaoReferencia
                    .TryParseReferencia());

            ordemProducao.AdicionarHistorico(HistoricoOrdemProducaoProjection.Morfar(historicoIndustriaDto));
            await _ordemDesmontagemRepositoryWrite.UpdateAsync(ordemProducao);

            return OrdemDesmontagemProjection.ProjectedAsDto(ordemProducao);
        }

        /// <summary>
        /// Concludes a stored order. It passes the user name, the disassembled product's exit stock
        /// (built with 0 as the second projection argument), the raw materials and the
        /// collaborators from the DTO to the aggregate's `Concluir`, then persists it.
        /// </summary>
        public async Task<OrdemProducaoDesmontagemDto> Concluir(OrdemProducaoDesmontagemDto ordemProducaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var ordem = _ordemDesmontagemRepositoryRead.GetById(ordemProducaoDto.Id.TryParseReferencia());
            ordem.Concluir(usuarioIdentity.NomeUsuario, 
                EstoqueProjection.Morfar(ordemProducaoDto.ProdutoDesmontado.EstoqueSaida, 0), 
                ItemEstoqueOrdemProducaoProjection.MorfarCollection(ordemProducaoDto.MateriasPrimas), 
                OrdemProducaoProjection.MorfarCollection(ordemProducaoDto.Colaboradores));

            await _ordemDesmontagemRepositoryWrite.UpdateAsync(ordem);

            return OrdemDesmontagemProjection.ProjectedAsDto(ordem);
        }

        /// <summary>
        /// Builds the disassembly screen model. The disassembled product is converted to
        /// `ProdutoProduzidoEmpresa`, and the raw materials of every production step in its
        /// technical sheet are flattened into one list. Matching company products of type
        /// `ProdutoEmpresa` are then turned into items carrying their stock, description and unit
        /// symbol.
        /// </summary>
        public OrdemDeDesmontagemDto ObterOrdemDesmontagemDto(string ordemProducaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var ordemProducao = _ordemDesmontagemRepositoryRead.GetById(ordemProducaoReferencia.TryParseReferencia());
            var materiasPrimas =
                ordemProducao.ProdutoDesmontado.To<ProdutoProduzidoEmpresa>().FichaTecnica.EtapasProducao.SelectMany(x => x.MateriasPrimas).ToListEmptyWhenNull();

            var mdl =
                _produtoServicoEmpresaRepositoryRead
                    .GetIn(x => x.ProdutoServicoReferencia, materiasPrimas.Select(a => a.ProdutoReferencia),
                        usuarioIdentity)
                    .OfType<ProdutoEmpresa>()
                    .Select(
                        x =>
                            new ItemOrdemProducaoDesmontagem(
                                ((ProdutoServicoEmpresa)x).ProdutoServicoReferencia, x.Id, x.To<ProdutoEmpresa>().Estoque,
                                ((ProdutoServicoEmpresa)x).ProdutoServico.Descricao,
                                ((ProdutoServicoEmpresa)x).ProdutoServico.UnidadeMedida.Sigla)).ToListEmptyWhenNull();

            // Each item's quantity comes from the first raw material with the same product
            // reference, or 0 when none matches. For example, if material X has quantity 2 in step
            // 1 and quantity 3 in step 2, the item gets 2.
            foreach (var itemOrdemProducaoDesmontagem in mdl)
            {
                itemOrdemProducaoDesmontagem.SetarQuantidade(
                    materiasPrimas.FirstOrDefault(
                        x => x.ProdutoReferencia.Equals(itemOrdemProducaoDesmontagem.ProdutoServicoReferencia))?.Quantidade ?? 0);
            }

            return OrdemDesmontagemProjection.ProjectedAsOrdemDesmontagemDto(ordemProducao, mdl);
        }

        /// <summary>
        /// Converts the disassembly DTO into the domain input, lets the stored order apply it via
        /// `Desmontar` with the user name, and persists the result.
        /// </summary>
        public async Task<OrdemProducaoDesmontagemDto> SalvarDesmontagem(OrdemDeDesmontagemDto dto, IUsuarioIdentity usuarioIdentity)
        {

            var ordemProducao = _ordemDesmontagemRepositoryRead.GetById(dto.OrdemProducaoReferencia.TryParseReferencia());
            ordemProducao.Desmontar(OrdemProducaoProjection.Morfar(dto), usuarioIdentity.NomeUsuario);


            await _ordemDesmontagemRepositoryWrite.UpdateAsync(ordemProducao);
            return OrdemDesmontagemProjection.ProjectedAsDto(ordemProducao);
        }

        /// <summary>
        /// Report data: it uses the same raw-material references as `ObterOrdemDesmontagemDto`, but
        /// passes every returned product straight to the report projection, with no type filter and
        /// no quantity matching.
        /// </summary>
        public DesmontagemRelatorioDto ObterDesmontagem(string ordemDesmontagemReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var ordemProducao = _ordemDesmontagemRepositoryRead.GetById(ordemDesmontagemReferencia.TryParseReferencia());

            var produtos = _produtoServicoEmpresaRepositoryRead
                    .GetIn(x => x.ProdutoServicoReferencia, ordemProducao.ProdutoDesmontado.To<ProdutoProduzidoEmpresa>().FichaTecnica.EtapasProducao.SelectMany(x => x.MateriasPrimas).Select(a => a.ProdutoReferencia), usuarioIdentity);

            return OrdemDesmontagemProjection.ProjectedAsDesmontagemRelatorioDto(ordemProducao, produtos);
        }

        #region Métodos Privados

        /// <summary>
        /// Returns the next value of the `SequenciaOrdemDesmontagem` sequence for the given
        /// company; only `Adicionar` calls it.
        /// </summary>
        private long GerarNumeroOrdemDesmontagem(ObjectId idEmpresa)
        {
            return _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaOrdemDesmontagem>(idEmpresa);
        }

        #endregion Métodos Privados
    }
}
