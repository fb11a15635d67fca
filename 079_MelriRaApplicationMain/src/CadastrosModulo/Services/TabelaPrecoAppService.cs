/*
 * Manages price tables: it creates and updates price-table aggregates from DTOs tied to the
 * caller's company, pages active or inactive tables, and builds priced item lists for display.
 * Writes go through the write repository, and reads go through the two read repositories held as
 * readonly fields. The item-list methods load company product records (ProdutoServicoEmpresa),
 * which carry the price and the product. They pair those records with table items by
 * PrecoReferencia. Each item then either keeps the price stored in the table or has its price
 * recalculated through Calcular with an operation and a calculation base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Holds only the three injected repositories, so a single instance keeps no state between
    /// calls.
    /// </summary>
    public class TabelaPrecoAppService : ITabelaPrecoAppService
    {
        private readonly IRepositoryWrite<TabelaPreco> _tabelaPrecoRepositoryWrite;
        private readonly ITabelaPrecoRepositoryRead _tabelaPrecoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        /// <summary>
        /// The repositories are stored as given; a null argument is only noticed later, when a
        /// method first uses that repository.
        /// </summary>
        public TabelaPrecoAppService(IRepositoryWrite<TabelaPreco> tabelaPrecoRepositoryWrite,
            ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _tabelaPrecoRepositoryWrite = tabelaPrecoRepositoryWrite;
            _tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        #region IAdicionarEmpresaAppService

        /// <summary>
        /// The DTO must be non-null and transient, meaning it has no id yet. Morfar builds the
        /// aggregate under the caller's IdEmpresa, and Add hands it to the write repository. The
        /// returned DTO is projected from that in-memory aggregate rather than read back from
        /// storage.
        /// </summary>
        public async Task<TabelaPrecoDto> Adicionar(TabelaPrecoDto tabelaPrecoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tabelaPrecoDto, nameof(tabelaPrecoDto));
            // An existing id makes IsTransient false, and the assertion then fails with the
            // exception_Invalido message, so a table that was already saved cannot be added again.
            AssertionConcern.AssertArgumentTrue(tabelaPrecoDto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, nameof(tabelaPrecoDto)));

            var tabelaPreco = TabelaPrecoProjection.Morfar(tabelaPrecoDto, usuarioIdentity.IdEmpresa);
            _tabelaPrecoRepositoryWrite.Add(tabelaPreco);

            // StartNew runs the projection on the thread pool, and the await only hands back its
            // result.
            return await Task.Factory.StartNew(() => TabelaPrecoProjection.ProjectedAsDto(tabelaPreco));
        }

        #endregion

        #region IAtualizarEmpresaAppService

        /// <summary>
        /// The DTO must carry an id. Items that the stored table has and the incoming DTO omits are
        /// collected, and they can be put back before saving, so that a table covering all products
        /// does not lose items the client did not send.
        /// </summary>
        public async Task<TabelaPrecoDto> Atualizar(TabelaPrecoDto tabelaPrecoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tabelaPrecoDto, nameof(tabelaPrecoDto));
            AssertionConcern.AssertArgumentFalse(tabelaPrecoDto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, nameof(tabelaPrecoDto)));

            var produtosForaUpdate = new List<ItemTabelaPreco>();
            if (!tabelaPrecoDto.IsTransient())
            {
                // ObjectId.Parse throws on an id that is not a valid ObjectId, so a bad id fails
                // here before anything is written.
                var tabelaOriginal = _tabelaPrecoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(tabelaPrecoDto.Id));
                // Omitted items are collected only when the stored operation's Percentual equals
                // the incoming one. If the percentage changed, the list stays empty and the saved
                // items are exactly those in the DTO.
                if (tabelaOriginal.Operacao.Percentual == tabelaPrecoDto.TipoOperacao.Percentual)
                {
                    foreach (var item in tabelaOriginal.Itens)
                    {
                        // An old item counts as omitted when no DTO item has the same
                        // PrecoReferencia. Example: the stored table has A, B and C, the DTO sends
                        // A and B, and the percentage is unchanged, so C is collected.
                        if (HelperObject.IsNull(tabelaPrecoDto.Itens.FirstOrDefault(a => a.PrecoReferencia.Equals(item.PrecoReferencia))))
                        {
                            produtosForaUpdate.Add(item);
                        }
                    }
                }
            }
            var tabelaPreco = TabelaPrecoProjection.Morfar(tabelaPrecoDto, usuarioIdentity.IdEmpresa);
            if (tabelaPreco.TipoItensTabelaPreco == TipoItensTabelaPreco.Todos)
            {
                foreach (var produto in produtosForaUpdate)
                {
                    // This check keeps a PrecoReferencia from appearing twice. In the example
                    // above, C is appended to A and B.
                    if (!tabelaPreco.Itens.Any(a => a.PrecoReferencia.Equals(produto.PrecoReferencia)))
                    {
                        tabelaPreco.Itens.Add(produto);
                    }
                }
            }
            // The whole rebuilt aggregate is passed to Update, including any items put back above.
            _tabelaPrecoRepositoryWrite.Update(tabelaPreco);

            return await Task.Factory.StartNew(() => TabelaPrecoProjection.ProjectedAsDto(tabelaPreco));
        }

        #endregion

        #region IPesquisaAtivosAppService

        /// <summary>
        /// Uses the Ativo specification and the shared Pesquisar helper. Pages default to page 1
        /// with 30 rows.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<TabelaPreco>.Ativo(), informacao, pagina, tamanho);
        }

        #endregion

        #region IPesquisaInativosAppService

        /// <summary>
        /// Same as PesquisarAtivos but with the Inativo specification.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<TabelaPreco>.Inativo(), informacao, pagina, tamanho);
        }

        #endregion

        #region Hiden

        /// <summary>
        /// The repository pages the tables by specification and search text. The page metadata is
        /// then projected with its Lista converted to table DTOs.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<TabelaPreco> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var page = await _tabelaPrecoRepositoryRead.Find(specification, informacao, pagina, tamanho);
            return PaginaProjection.ProjectedAsDto(page, TabelaPrecoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        #endregion

        /// <summary>
        /// Pages active products for the caller. With Recalcular set, each row's price is computed
        /// from the DTO's TipoOperacao and BaseCalculoTabelaPreco with a commission of zero.
        /// Otherwise each row is computed against the whole table morphed from the DTO. The
        /// operation or table is morphed again for every row.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarItensTabelaPreco(TabelaPrecoDto tabelaPrecoDto, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            var page = await _tabelaPrecoRepositoryRead.Find(EntitySpecification<ProdutoServico>.Ativo(), informacao, usuarioIdentity, pagina, tamanho);
            return PaginaProjection.ProjectedAsDto(page, tabelaPrecoDto.Recalcular
                 ? ItemTabelaPrecoProjection.ProjectedAsCollectionDto(page.Lista.Select(x => x.Calcular(TabelaPrecoProjection.Morfar(tabelaPrecoDto.TipoOperacao), tabelaPrecoDto.TipoOperacao.BaseCalculoTabelaPreco, decimal.Zero)))
                 : ItemTabelaPrecoProjection.ProjectedAsCollectionDto(page.Lista.Select(x => x.Calcular(TabelaPrecoProjection.Morfar(tabelaPrecoDto))))
                );
        }

        /// <summary>
        /// Starts from the company's active products, narrowed to the caller's IdEmpresa, and adds
        /// one more filter chosen by CodigoFiltro. Codes 1, 3, 4, 5 and 6 filter by a single
        /// reference, the first in ReferenciaFiltro, which is null when the list is empty. Code 7
        /// filters by the whole list. Any other code, 2 included, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public async Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> PesquisarItensSelecionadosTabelaPreco(FiltroTabelaPrecoDto filtroTabelaPrecoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(filtroTabelaPrecoDto, nameof(filtroTabelaPrecoDto));

            var specification = Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.PorEmpresa(
                Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.PorAtivo(), usuarioIdentity.IdEmpresa);

            IEnumerable<ProdutoServicoEmpresa> resultado;
            switch (filtroTabelaPrecoDto.CodigoFiltro)
            {
                case 1:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(
                        Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.PorMarca(specification, filtroTabelaPrecoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 3:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(
                        Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.PorSubGrupo(specification, filtroTabelaPrecoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 6:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(
                        Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.PorTributacaoMunicipal(specification, filtroTabelaPrecoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 5:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(
                        Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.PorTributacaoEstadual(specification, filtroTabelaPrecoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 4:
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(
                        Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.PorTributacaoFederal(specification, filtroTabelaPrecoDto.ReferenciaFiltro.FirstOrDefault()));
                    break;
                case 7:
                    // Every string in ReferenciaFiltro is parsed with ObjectId.Parse, so one
                    // malformed reference throws.
                    resultado = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaAlteracaoPrecoEPromocao(
                        Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.PorProdutosServicosEmpresaReferencia(specification, filtroTabelaPrecoDto.ReferenciaFiltro.Select(ObjectId.Parse)));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Rows start with no operation. The operation is supplied by Calcular below.
            var retorno = resultado.Select(x => new ItemTabelaPrecoPesquisa(x.Preco, x.ProdutoServico, null));

            // Each row is priced with the filter's table operation, its calculation base and the
            // filter's PercentualComissaoItem. The Select is lazy, so the repository result is
            // enumerated inside the StartNew task.
            return await Task.Factory.StartNew(() => ItemTabelaPrecoProjection.ProjectedAsCollectionDto(retorno.Select(x => x.Calcular(TabelaPrecoProjection.Morfar(filtroTabelaPrecoDto.TabelaPrecoDto.TipoOperacao), filtroTabelaPrecoDto.TabelaPrecoDto.TipoOperacao.BaseCalculoTabelaPreco, filtroTabelaPrecoDto.PercentualComissaoItem))));
        }

        /// <summary>
        /// Returns the table's items with the prices and commissions saved in the table, not
        /// recalculated ones. An unknown or unparsable reference gives an empty sequence.
        /// </summary>
        public async Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> ObterItensSelecionadosTabelaPreco(string tabelaPrecoReferencia)
        {
            var tabelaPreco = _tabelaPrecoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(tabelaPrecoReferencia));

            if (HelperObject.IsNull(tabelaPreco))
            {
                return Enumerable.Empty<ItemTabelaPrecoPesquisaDto>();
            }

            var produtosServicosEmpresa = new List<ProdutoServicoEmpresa>();

            // Above 1000 items, all active company products are loaded and matched in memory
            // instead of being queried by a reference list. Example: a table with 1500 items takes
            // this branch, and one with 800 items queries by its 800 references.
            if (tabelaPreco.Itens.Select(x => x.PrecoReferencia).Count() > 1000)
            {
                var specification = Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.Ativo();
                var todosItensEmpresa = _produtoServicoEmpresaRepositoryRead.Find(specification).ToListEmptyWhenNull();
                var idsPrecos = tabelaPreco.Itens.Select(x => x.PrecoReferencia).ToListEmptyWhenNull();

                produtosServicosEmpresa.AddRange(todosItensEmpresa.Where(x => idsPrecos.Contains(x.PrecoReferencia)).ToListEmptyWhenNull());

            }
            else
            {
                produtosServicosEmpresa.AddRange(_produtoServicoEmpresaRepositoryRead
                    .Find(Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications
                        .PorPrecoReferencia(tabelaPreco.Itens.Select(x => x.PrecoReferencia))));
            }

            // Each table item needs a matching company product. Otherwise FirstOrDefault yields
            // null and reading Preco throws. The item's stored Operacao is kept on the row.
            var retorno = tabelaPreco.Itens.Select(x =>
                new ItemTabelaPrecoPesquisa(produtosServicosEmpresa.FirstOrDefault(y => y.PrecoReferencia.Equals(x.PrecoReferencia)).Preco,
                                            produtosServicosEmpresa.FirstOrDefault(y => y.PrecoReferencia.Equals(x.PrecoReferencia)).ProdutoServico,
                                            x.Operacao)).ToListEmptyWhenNull();

            // Rows are handled in parallel. Each row receives the Preco and PercentualComissaoItem
            // stored in the table item with the same PrecoReferencia, which replaces the product's
            // current price.
            Parallel.ForEach(retorno, x =>
            {
                x.SetarPreco(tabelaPreco.Itens.FirstOrDefault(y => y.PrecoReferencia.Equals(x.PrecoReferencia)).Preco,
                             tabelaPreco.Itens.FirstOrDefault(y => y.PrecoReferencia.Equals(x.PrecoReferencia)).PercentualComissaoItem);
            });

            return await Task.Factory.StartNew(() => ItemTabelaPrecoProjection.ProjectedAsCollectionDto(retorno));
        }

        /// <summary>
        /// Loads the same rows as ObterItensSelecionadosTabelaPreco but starts them with no
        /// operation. Each price is then recomputed from the product's current price using the
        /// operation and base stored on the matching table item.
        /// </summary>
        public async Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> RecalcularItensSelecionadosTabelaPreco(string tabelaPrecoReferencia)
        {
            var tabelaPreco = _tabelaPrecoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(tabelaPrecoReferencia));

            if (HelperObject.IsNull(tabelaPreco))
            {
                return Enumerable.Empty<ItemTabelaPrecoPesquisaDto>();
            }

            var produtosServicosEmpresa = new List<ProdutoServicoEmpresa>();

            if (tabelaPreco.Itens.Select(x => x.PrecoReferencia).Count() > 1000)
            {
                var specification = Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications.Ativo();
                var todosItensEmpresa = _produtoServicoEmpresaRepositoryRead.Find(specification).ToListEmptyWhenNull();
                var idsPrecos = tabelaPreco.Itens.Select(x => x.PrecoReferencia).ToListEmptyWhenNull();

                produtosServicosEmpresa.AddRange(todosItensEmpresa.Where(x => idsPrecos.Contains(x.PrecoReferencia)).ToListEmptyWhenNull());

            }
            else
            {
                produtosServicosEmpresa.AddRange(_produtoServicoEmpresaRepositoryRead
                    .Find(Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresaSpecifications
                        .PorPrecoReferencia(tabelaPreco.Itens.Select(x => x.PrecoReferencia))));
            }

            var retorno = tabelaPreco.Itens.Select(x =>
                new ItemTabelaPrecoPesquisa(produtosServicosEmpresa.FirstOrDefault(y => y.PrecoReferencia.Equals(x.PrecoReferencia)).Preco, produtosServicosEmpresa.FirstOrDefault(y => y.PrecoReferencia.Equals(x.PrecoReferencia)).ProdutoServico, null)).ToListEmptyWhenNull();

            foreach (var itemTabelaPrecoPesquisa in retorno)
            {
                // Only the commission lookup is guarded with ?. and a zero default. The two
                // Operacao lookups read the matched item directly.
                itemTabelaPrecoPesquisa.Calcular(tabelaPreco.Itens.FirstOrDefault(y => y.PrecoReferencia.Equals(itemTabelaPrecoPesquisa.PrecoReferencia)).Operacao,
                                                 tabelaPreco.Itens.FirstOrDefault(y => y.PrecoReferencia.Equals(itemTabelaPrecoPesquisa.PrecoReferencia)).Operacao.BaseCalculoTabelaPreco,
                                                 tabelaPreco.Itens.FirstOrDefault(y => y.PrecoReferencia.Equals(itemTabelaPrecoPesquisa.PrecoReferencia))?.PercentualComissaoItem ?? decimal.Zero);
            }

            return await Task.Factory.StartNew(() => ItemTabelaPrecoProjection.ProjectedAsCollectionDto(retorno));
        }

        /// <summary>
        /// A null or empty reference, an unknown table or an inactive table all return
        /// TabelaPrecoDtoNull rather than null. Only an active table is projected.
        /// </summary>
        public async Task<TabelaPrecoDto> ObterAtivaPorReferencia(string referencia)
        {
            if (string.IsNullOrEmpty(referencia))
            {
                return new TabelaPrecoDtoNull();
            }

            var tabelaPreco = _tabelaPrecoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(referencia));

            if (HelperObject.IsNull(tabelaPreco) || !tabelaPreco.Ativo)
            {
                return new TabelaPrecoDtoNull();
            }

            return await Task.Factory.StartNew(() => TabelaPrecoProjection.ProjectedAsDto(tabelaPreco));
        }

    }
}
