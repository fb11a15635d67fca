/*
 * Builds report data about a user's products: lots close to expiry, lot-controlled stock by
 * quantity sign, a product listing with brand, subgroup and price-index names, plus movement and
 * ABC-curve queries. The two lot methods start from active ProdutoEmpresa records whose stock is
 * an EstoqueLote. They project each one into a ProdutoLoteValidadeDto that carries the lots that
 * passed the filter. The listing method narrows products by optional references, then loads the
 * referenced price indices and subgroups in two bulk reads to fill in descriptions. The movement
 * and ABC methods hand their arguments to the repository and return its result as is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        /// <summary>
        /// The date window ends at today plus diasParaVencer. If exibirItemVencido is true, the
        /// window has no lower bound, so lots that have already expired count too. Otherwise a lot
        /// must expire after today. Example: with 10 days and exibirItemVencido false, lots
        /// expiring from tomorrow through day 10 qualify; a lot that expired yesterday does not.
        /// </summary>
        public IEnumerable<ProdutoLoteValidadeDto> ObterProdutosComValidadeEmXDias(IUsuarioIdentity usuarioIdentity, int diasParaVencer, bool exibirItemSemQuantidade, bool exibirItemVencido)
        {
            // The product-level Any tests only the date window, not quantity. A product can pass
            // this test and still get an empty Lotes list once the quantity condition below drops
            // its lots.
            var retorno = _produtoServicoEmpresaRepositoryRead
                .Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity)
                .OfType<ProdutoEmpresa>()
                .Where(x => x.Estoque is EstoqueLote)
                .Where(x => x.Estoque.To<EstoqueLote>().Itens.OfType<IItemEstoqueLote>()
                    .Any(lote => exibirItemVencido
                        ? lote.DataValidade.Date <= DateTime.Today.Date.AddDays(diasParaVencer)
                        : lote.DataValidade.Date > DateTime.Now.Date && lote.DataValidade.Date <= DateTime.Today.Date.AddDays(diasParaVencer)))
                .Select(item => new ProdutoLoteValidadeDto
                {
                    CodigoInterno = item.Produto.CodigoInterno,
                    Descricao = item.Produto.Descricao.RemoverCaracteresNaoImprimiveis(),
                    PrecoVenda = item.Preco.PrecoVendaVigente,
                    Lotes = item.Estoque
                        .To<EstoqueLote>()
                        .Itens
                        .OfType<IItemEstoqueLote>()
                        .Where(lote => (exibirItemVencido
                            ? lote.DataValidade.Date <= DateTime.Today.Date.AddDays(diasParaVencer)
                            : lote.DataValidade.Date > DateTime.Now.Date && lote.DataValidade.Date <= DateTime.Today.Date.AddDays(diasParaVencer))
                            && (!exibirItemSemQuantidade
                            ? HelperObject.IsNotNull(lote)
                            : lote.Quantidade > 0))
                        .Select(x => new LoteValidadeDto
                        {
                            DataFabricacao = x.DataFabricacao,
                            DataValidade = x.DataValidade,
                            Quantidade = x.Quantidade,
                            NumeroLote = x.Numero
                        })
                        .ToListEmptyWhenNull()
                });

            // When exibirItemSemQuantidade is true, the lot filter keeps only lots with Quantidade
            // above zero. Products left with no lots sum to zero and are removed here. When it is
            // false, every non-null lot in the window is kept and no product is removed.
            if (exibirItemSemQuantidade)
            {
                retorno = retorno.Where(x => x.Lotes.Sum(y => y.Quantidade) > 0);
            }

            // Where and Select are deferred, so the date window is computed again from the current
            // clock each time the caller enumerates the result.
            return retorno;
        }

        /// <summary>
        /// Lists lot-controlled products, showing only the lots whose quantity matches
        /// opcaoMostrarProdutos. The final Any drops products with no matching lot.
        /// </summary>
        public IEnumerable<ProdutoLoteValidadeDto> ObterProdutosComControleLote(int opcaoMostrarProdutos, IUsuarioIdentity usuarioIdentity)
        {
            var retorno = _produtoServicoEmpresaRepositoryRead
                .Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity)
                .OfType<ProdutoEmpresa>()
                .Where(x => x.Estoque is EstoqueLote)
                .Select(item => new ProdutoLoteValidadeDto
                {
                    CodigoInterno = item.Produto.CodigoInterno,
                    Descricao = item.Produto.Descricao.RemoverCaracteresNaoImprimiveis(),
                    PrecoVenda = item.Preco.PrecoVendaVigente,
                    Lotes = item.Estoque
                        .To<EstoqueLote>()
                        .Itens
                        .OfType<IItemEstoqueLote>()
                        .Where(x =>
                        {
                            // Option 1 keeps negative lots, 2 keeps zero lots, 3 keeps positive
                            // lots, and any other value keeps all lots. Example: with option 2, a
                            // product with lots of 5 and 0 lists only the 0 lot.
                            switch (opcaoMostrarProdutos)
                            {
                                case 1:
                                    return x.Quantidade < 0;
                                case 2:
                                    return x.Quantidade == 0;
                                case 3:
                                    return x.Quantidade > 0;
                                default:
                                    return true;
                            }
                        })
                        .Select(x => new LoteValidadeDto
                        {
                            DataFabricacao = x.DataFabricacao,
                            DataValidade = x.DataValidade,
                            Quantidade = x.Quantidade,
                            NumeroLote = x.Numero
                        })
                        .ToListEmptyWhenNull()
                })
                .Where(x => x.Lotes.Any());

            return retorno;
        }

        /// <summary>
        /// Each reference filter applies only when its string is non-empty. A null or empty string
        /// leaves the product set unfiltered on that field.
        /// </summary>
        public IEnumerable<CadastroProdutoServicoDto> ObterListaProdutoServico(string indiceCalculoPrecoVendaReferencia, string marcaReferencia, string subGrupoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var produtos = _produtoServicoEmpresaRepositoryRead.ObterListaProdutos(usuarioIdentity);

            if (!string.IsNullOrEmpty(subGrupoReferencia))
            {
                produtos = produtos.Where(c => c.Produto.SubGrupoReferencia.Equals(HelperObjectId.TryParseReferencia(subGrupoReferencia)));
            }

            if (!string.IsNullOrEmpty(marcaReferencia))
            {
                // The null-conditional with == true drops products that have no Marca whenever a
                // brand filter is given.
                produtos = produtos.Where(c => c.Produto.Marca?.Id.Equals(HelperObjectId.TryParseReferencia(marcaReferencia)) == true);
            }

            if (!string.IsNullOrEmpty(indiceCalculoPrecoVendaReferencia))
            {
                produtos = produtos.Where(c => c.CalculoPrecoVendaReferencia.Equals(
                    HelperObjectId.TryParseReferencia(indiceCalculoPrecoVendaReferencia)));
            }

            // Price indices and subgroups are fetched in one call each, keyed by the references of
            // the filtered products. Descriptions are then matched in memory instead of being
            // looked up per product.
            var indices = _alteracaoPrecoRepositoryRead.GetIn(x => x.Id, produtos.Select(x => x.CalculoPrecoVendaReferencia))
                .ToListEmptyWhenNull();

            var subgrupos = _subGrupoRepositoryRead.GetIn(x => x.Id,
                produtos.Select(x => x.ProdutoServico.SubGrupoReferencia).ToArray());

            // Missing matches fall back to fixed text: no brand gives an empty string, an
            // unmatched subgroup gives "Sem subgrupo vinculado", and an unmatched price index
            // gives an empty string. The result is a materialized list, unlike the lot methods.
            return produtos
                .ToListEmptyWhenNull()
                .Select(produtoEmpresa => new CadastroProdutoServicoDto
                {
                    CodigoInterno = produtoEmpresa.ProdutoServico.CodigoInterno,
                    Descricao = produtoEmpresa.ProdutoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                    Custo = produtoEmpresa.Preco.Custo.Valor,
                    Venda = produtoEmpresa.Preco.PrecoVendaVigente,
                    DescricaoMarca = produtoEmpresa.Produto?.Marca?.Descricao?.ToStringEmptyWhenNull()
                                     ?? string.Empty,
                    DescricaoSubgrupo = subgrupos.FirstOrDefault(s => s.Id == produtoEmpresa.Produto?.SubGrupoReferencia)?.Descricao
                                        ?? "Sem subgrupo vinculado",
                    DescricaoIndicePrecoVenda = indices.FirstOrDefault(x => x.Id.Equals(produtoEmpresa.CalculoPrecoVendaReferencia))?.Descricao.ToStringEmptyWhenNull()
                                                ?? string.Empty
                })
                .ToList();
        }

        /// <summary>
        /// The repository does all the work; this method passes the product id, date range,
        /// consolidado flag and user through unchanged.
        /// </summary>
        public IEnumerable<MovimentacaoProdutoServicoDto> ObterMovimentacoesProdutoServico(string idProdutoServico, DateTime dataInicial,
            DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead.ObterMovimentacoesProdutoServico(idProdutoServico, dataInicial, dataFinal,
                consolidado, usuarioIdentity);
        }

        /// <summary>
        /// This is a pass-through to the repository's ABC-curve query by product, which can be
        /// narrowed to one subgroup reference.
        /// </summary>
        public IEnumerable<ProdutoCurvaAbcDto> ObterProdutosCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, string subgrupoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead.ObterProdutosCurvaAbc(dataInicial, dataFinal, consolidado, subgrupoReferencia, usuarioIdentity);
        }

        /// <summary>
        /// This is a pass-through to the repository's ABC-curve query by group over the same date
        /// range and consolidado flag.
        /// </summary>
        public IEnumerable<GrupoCurvaAbcDto> ObterGruposCurvaAbc(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead.ObterGruposCurvaAbc(dataInicial, dataFinal, consolidado, usuarioIdentity);
        }
    }
}
