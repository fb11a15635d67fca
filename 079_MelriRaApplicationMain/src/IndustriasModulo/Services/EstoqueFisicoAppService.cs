/*
 * Manages a company's physical stock locations and internal transfers of product quantities
 * between them. The base CRUD flow is kept, with two extra rules. When the first location is
 * added, it becomes the default in configuration and per-product quantity records are generated
 * for it. A location cannot be deactivated while any of its quantity records is above zero. A
 * transfer runs in three calls: list the active locations (at least two), load the source
 * location's quantities joined with product data, then build and save the transfer aggregate,
 * creating any missing destination quantity records.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.IndustriasModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.IndustriasProjection.EstoquesFisico;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    /// <summary>
    /// Only the injected repositories are shared between methods; the service holds no other state.
    /// </summary>
    public class EstoqueFisicoAppService : CrudEmpresaAppService<EstoqueFisico, EstoqueFisicoDto>, IEstoqueFisicoAppService
    {
        /// <summary>
        /// Also used for counting quantities and for creating missing per-product quantity records,
        /// not only for writing.
        /// </summary>
        private readonly IEstoqueFisicoQuantidadeRepositoryWrite _estoqueFisicoQuantidadeRepositoryWrite;
        private readonly IRepositoryRead<EstoqueFisicoQuantidade> _estoqueFisicoQuantidadeRepositoryRead;
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public EstoqueFisicoAppService(IRepositoryRead<EstoqueFisico> repositoryRead,
                                       IRepositoryWrite<EstoqueFisico> estoqueFisicoRepositoryWrite,
                                       IEstoqueFisicoQuantidadeRepositoryWrite estoqueFisicoQuantidadeRepositoryWrite,
                                       IRepositoryRead<EstoqueFisicoQuantidade> estoqueFisicoQuantidadeRepositoryRead,
                                       IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead,
                                       IConfiguracaoRepositoryRead configuracaoRepositoryRead)
            : base(repositoryRead, estoqueFisicoRepositoryWrite)
        {
            _estoqueFisicoQuantidadeRepositoryWrite = estoqueFisicoQuantidadeRepositoryWrite;
            _estoqueFisicoQuantidadeRepositoryRead = estoqueFisicoQuantidadeRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        #region Metodos Base

        /// <summary>
        /// Creates a new location. It rejects a null DTO or one that already has an identity,
        /// because only transient DTOs may be added.
        /// </summary>
        public override async Task<EstoqueFisicoDto> Adicionar(EstoqueFisicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(EstoqueFisicoDto).Name);
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(EstoqueFisicoDto).Name));

            var estoqueFisico = Morfar(dto, usuarioIdentity);

            RepositoryWrite.Add(estoqueFisico);

            // PrimeiroRegistro comes from ObterDto, which sets it when the company had no
            // locations at that time.
            if (dto.PrimeiroRegistro)
            {
                // Configuration is updated before the quantity records are generated, so the new
                // location becomes the company default.
                _configuracaoRepositoryRead.AtualizarEstoqueFisicoPadrao(estoqueFisico);

                _estoqueFisicoQuantidadeRepositoryWrite.GerarEstoqueFisicoQuantidadeProdutos(estoqueFisico);
            }

            // Projection is synchronous; StartNew only wraps it in an awaitable task.
            return await Task.Factory.StartNew(() => Projetar(estoqueFisico));
        }

        /// <summary>
        /// Blocks deactivation but not other edits; an active DTO skips the quantity check
        /// entirely.
        /// </summary>
        public override async Task<EstoqueFisicoDto> Atualizar(EstoqueFisicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            /* Caso estoque físico for inativado, verifica se existe algum produto nele com quantidade maior que zero. Isso restringe a inativação do mesmo. */
            if (dto.Ativo.Equals(false) && PossuiEstoqueQuantidadeProdutos(dto.Id))
            {
                // Throws before the base update runs, so nothing is persisted when the location
                // still holds product.
                throw new Exception("O estoque físico só poderá ser desativado quando não possuir produtos armazenados!");
            }

            return await base.Atualizar(dto, usuarioIdentity);
        }

        /// <summary>
        /// Counts the location's quantity records with quantity above zero. For example, records of
        /// 0, 0 and 3 give a count of 1, so the result is true.
        /// </summary>
        private bool PossuiEstoqueQuantidadeProdutos(string estoqueFisicoReferencia)
        {
            // The inner specification filters by location and the outer one narrows it to positive
            // quantities.
            var specification = EstoqueFisicoQuantidadeSpecification.PorQuantidadeMaiorQueZero(EstoqueFisicoQuantidadeSpecification.PorEstoqueFisicoReferencia(estoqueFisicoReferencia));

            var quantidade = _estoqueFisicoQuantidadeRepositoryWrite.Count(specification);

            return quantidade > 0;
        }

        /// <summary>
        /// The entity is tied to the caller's company through IdEmpresa, not to any company in the
        /// DTO.
        /// </summary>
        protected override EstoqueFisico Morfar(EstoqueFisicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return EstoqueFisicoProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
        }

        protected override EstoqueFisicoDto Projetar(EstoqueFisico internacao)
        {
            return EstoqueFisicoProjection.ProjectedAsDto(internacao);
        }

        protected override IEnumerable<EstoqueFisicoDto> Projetar(IEnumerable<EstoqueFisico> lista)
        {
            return EstoqueFisicoProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// Returns an empty DTO whose PrimeiroRegistro flag tells Adicionar whether to run the
        /// first-location setup.
        /// </summary>
        public async Task<EstoqueFisicoDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            // Filters by company alone, unlike the active-only filter used for transfers.
            var totalRegistros = await RepositoryRead.CountAsync(EntityBaseEmpresaSpecification<EstoqueFisico>.PorEmpresa(usuarioIdentity.IdEmpresa));

            return new EstoqueFisicoDto
            {
                PrimeiroRegistro = totalRegistros.Equals(0)
            };
        }

        /// <summary>
        /// Builds the starting DTO for an internal transfer from the company's active locations.
        /// </summary>
        public async Task<EstoqueFisicoMovimentacaoInternaDto> ObterMovimentacaoInternaDto(IUsuarioIdentity usuarioIdentity)
        {
            var totalRegistros = await RepositoryRead.CountAsync(EntityEmpresaSpecification<EstoqueFisico>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));

            // A transfer needs a distinct source and destination. With one active location the
            // count is 1 and this throws; with two or more it continues.
            if (totalRegistros < 2)
            {
                throw new Exception("É necessário pelo menos dois estoques físicos para realizar a movimentação interna!");
            }

            // Reuses the same active-by-company specification, so the listed locations match the
            // count above.
            var estoquesFisicos = RepositoryRead.Find(EntityEmpresaSpecification<EstoqueFisico>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));

            return new EstoqueFisicoMovimentacaoInternaDto
            {
                EstoquesFisicos = EstoqueFisicoProjection.ProjectedAsCollectionDto(estoquesFisicos)
            };
        }

        /// <summary>
        /// Lists the products held in the source location, each paired with its quantity record as
        /// EstoqueOrigem.
        /// </summary>
        public async Task<IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto>> ObterItensMovimentacaoInternaDto(string estoqueFisicoOrigemReferencia)
        {
            var estoqueFisicoQuandidades = await _estoqueFisicoQuantidadeRepositoryRead.FindAsync(EstoqueFisicoQuantidadeSpecification.PorEstoqueFisicoReferencia(estoqueFisicoOrigemReferencia));

            // Loads all referenced products in one query and matches them in memory below, instead
            // of querying per record.
            var produtos = _produtoServicoRepositoryRead.GetIn(x => x.Id, estoqueFisicoQuandidades.Select(x => x.ProdutoReferencia));

            // Records whose product reference equals this fixed reference are left out of the
            // list.
            return estoqueFisicoQuandidades
                .Where(x => x.ProdutoReferencia != HelperObjectId.TryParseReferencia("65326c78660dbd460c135c78"))
                .Select(x =>
                {
                    var produto = produtos.FirstOrDefault(p => p.Id.Equals(x.ProdutoReferencia));

                    return new EstoqueFisicoMovimentacaoInternaItemDto
                    {
                        ProdutoReferencia = produto.Id.ToStringEmptyWhenDefault(),
                        CodigoInterno = produto.CodigoInterno.ToStringEmptyWhenNull(),
                        Descricao = produto.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                        EstoqueOrigem = EstoqueFisicoQuantidadeProjection.ProjectedAsDto(x)
                    };
                }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Maps source and destination from the DTO into entities only to read their Ids. The
        /// actual quantity changes are left to SalvarMovimentacaoInternaAsync.
        /// </summary>
        public async Task SalvarMovimentacaoInterna(EstoqueFisicoMovimentacaoInternaDto movimentacaoInternaDto, IUsuarioIdentity usuarioIdentity)
        {
            var estoqueFisicoDestino = EstoqueFisicoProjection.Morfar(movimentacaoInternaDto.Destino, usuarioIdentity.IdEmpresa);

            // Items are built against the destination entity so each one can point at, or create,
            // its destination quantity record.
            var estoqueMovimentacaoInterna = EstoqueFisicoMovimentacaoInterna.Criar()
                 .ComNomeUsuario(usuarioIdentity.NomeUsuario)
                 .ComItens(GerarEstoqueMovimentacaoInternaItem(movimentacaoInternaDto, estoqueFisicoDestino))
                 .ComEstoqueFisicoDestinoReferencia(estoqueFisicoDestino.Id)
                 .ComEstoqueFisicoOrigemReferencia(EstoqueFisicoProjection.Morfar(movimentacaoInternaDto.Origem, usuarioIdentity.IdEmpresa).Id)
                 .ComEmpresaReferencia(usuarioIdentity.IdEmpresa)
                 .ComColaboradorReferencia(HelperObjectId.TryParseReferencia(movimentacaoInternaDto.Colaborador.Id))
                 .ComObservacao(movimentacaoInternaDto.Observacao.ToStringEmptyWhenNull())
                 .Build();

            await _estoqueFisicoQuantidadeRepositoryWrite.SalvarMovimentacaoInternaAsync(estoqueMovimentacaoInterna);
        }

        /// <summary>
        /// This is an iterator, so the lookups and any record creation run only when the sequence
        /// is enumerated, and again on each enumeration.
        /// </summary>
        private IEnumerable<EstoqueFisicoMovimentacaoInternaItem> GerarEstoqueMovimentacaoInternaItem(EstoqueFisicoMovimentacaoInternaDto movimentacaoInternaDto,
                                                                                                      EstoqueFisico estoqueFisicoDestino)
        {
            // Loads the destination's existing quantity records for all requested products in one
            // query before the loop.
            var estoquesFisicosQuantidade = ObterEstoquesFisicosQuantidade(movimentacaoInternaDto.Destino.Id, movimentacaoInternaDto.Itens.Select(x => x.ProdutoReferencia));

            foreach (var item in movimentacaoInternaDto.Itens)
            {
                // Resolves the destination quantity record for the item's product, creating it
                // when the destination has none yet.
                var estoqueFisicoQuantidade = ObterEstoqueFisicoQuantidadePorProduto(estoqueFisicoDestino, HelperObjectId.TryParseReferencia(item.ProdutoReferencia), estoquesFisicosQuantidade);

                // The destination stock from the item is mapped with a zero second argument. Its
                // Quantidades, and its Itens when it converts to IEstoqueBase, are copied into the
                // transfer item; the conditional access passes null Itens when that conversion
                // yields null.
                var estoqueDestino = EstoqueProjection.Morfar(item.EstoqueDestino.Estoque, decimal.Zero);

                // Each item records both ends: the source quantity record Id from the DTO and the
                // destination record Id resolved above.
                yield return EstoqueFisicoMovimentacaoInternaItem
                    .Criar()
                    .ComCodigoInterno(item.CodigoInterno)
                    .ComDescricao(item.Descricao)
                    .ComProdutoReferencia(HelperObjectId.TryParseReferencia(item.ProdutoReferencia))
                    .ComQuantidades(estoqueDestino.Quantidades)
                    .ComItens(estoqueDestino.To<IEstoqueBase>()?.Itens)
                    .ComEstoqueFisicoQuantidadeOrigemReferencia(HelperObjectId.TryParseReferencia(item.EstoqueOrigem.Id))
                    .ComEstoqueFisicoQuantidadeDestinoReferencia(estoqueFisicoQuantidade.Id)
                    .Build();
            }
        }

        /// <summary>
        /// Combines a location filter with a product-reference filter. Each reference string is
        /// parsed through TryParseReferencia first.
        /// </summary>
        private IEnumerable<EstoqueFisicoQuantidade> ObterEstoquesFisicosQuantidade(string estoqueFisicoReferencia, IEnumerable<string> produtosReferencias)
        {
            return _estoqueFisicoQuantidadeRepositoryRead.Find(
                EstoqueFisicoQuantidadeSpecification.PorProdutoReferencia(
                    EstoqueFisicoQuantidadeSpecification.PorEstoqueFisicoReferencia(estoqueFisicoReferencia),
                    produtosReferencias.Select(x => HelperObjectId.TryParseReferencia(x))));
        }

        /// <summary>
        /// Looks up the product's quantity record in the preloaded list and creates one through the
        /// write repository only when it is absent. A product already present in the destination
        /// therefore never triggers creation.
        /// </summary>
        private EstoqueFisicoQuantidade ObterEstoqueFisicoQuantidadePorProduto(EstoqueFisico estoqueFisico, ObjectId produtoReferencia, IEnumerable<EstoqueFisicoQuantidade> estoquesFisicosQuantidade)
        {
            var estoqueFisicoQuantidade = estoquesFisicosQuantidade.FirstOrDefault(x => x.ProdutoReferencia.Equals(produtoReferencia));

            if (HelperObject.IsNull(estoqueFisicoQuantidade))
            {
                estoqueFisicoQuantidade = _estoqueFisicoQuantidadeRepositoryWrite.GerarEstoqueFisicoQuantidadeProdutos(estoqueFisico, produtoReferencia);
            }

            return estoqueFisicoQuantidade;
        }

        #endregion
    }
}
