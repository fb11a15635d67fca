/*
 * Builds three product listing reports, grouped by state taxation, IBS/CBS taxation or product
 * line, for the caller's identity. Each method follows the same path. It loads company product
 * entries, either every entry matching the active-product specification or only those tied to a
 * given reference. It then fetches the referenced grouping records in one batch query and groups
 * the entries by that reference. Each group becomes a DTO whose label comes from the fetched
 * record's description, or from fallback text when none matches. The repository fields are shared
 * with the other parts of this partial class.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        /// <summary>
        /// Returns one ProdutoTributacaoDto per state taxation reference found among the loaded
        /// entries. An empty reference lists all taxations, and a non-empty one restricts the
        /// report to that single taxation.
        /// </summary>
        public IEnumerable<ProdutoTributacaoDto> ObterListaProdutosTributacaoEstadual(string tributacaoEstadualReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<ProdutoServicoEmpresa> produtosServicoEmpresas;

            // A null or empty reference means no filter, so the active-product specification alone
            // selects the entries.
            if (string.IsNullOrEmpty(tributacaoEstadualReferencia))
            {
                produtosServicoEmpresas = _produtoServicoEmpresaRepositoryRead
                    .Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity);
            }
            else
            {
                // The cast inside the selector only names the ProdutoEmpresa field to match
                // against; it does not filter by itself. Entries whose ProdutoServico is not Ativo
                // are then dropped in memory after the query.
                produtosServicoEmpresas = _produtoServicoEmpresaRepositoryRead.GetIn(x => ((ProdutoEmpresa)x).TributacaoEstadualReferencia,
                    new List<ObjectId>{ HelperObjectId.TryParseReferencia(tributacaoEstadualReferencia) }, usuarioIdentity)
                    .Where(x => x.ProdutoServico.Ativo).ToListEmptyWhenNull();
            }

            // Keeps only ProdutoEmpresa entries, because the taxation reference and the fields
            // projected below exist on that type. Entries of any other ProdutoServicoEmpresa
            // subtype are left out of the report.
            var produtoEmpresas = produtosServicoEmpresas.OfType<ProdutoEmpresa>().ToListEmptyWhenNull();

            // One query fetches every referenced taxation, rather than one query per group. The id
            // array may repeat the same id once per product.
            var tributacoesEstaduais =
                _tributacaoEstadualRepositoryRead.GetIn(x => x.Id, produtoEmpresas.Select(x => x.TributacaoEstadualReferencia).ToArray());

            // Each distinct TributacaoEstadualReferencia becomes one DTO, and its label is found
            // by a linear search of the fetched taxations. For example, two products on taxation A
            // and one on an id missing from the repository yield two DTOs. The first carries A's
            // Descricao with two products, and the second carries the fallback text with one.
            // CustoMedioTotal parses as ((quantity ?? 0) * ValorCustoMedio) ?? 0, so a null
            // anywhere in the chain gives 0. A quantity of 4 with an average cost of 2.5 gives 10.
            return produtoEmpresas.GroupBy(x => x.TributacaoEstadualReferencia).Select(group => new ProdutoTributacaoDto()
            {
                Tributacao = tributacoesEstaduais.FirstOrDefault(s => s.Id == group.Key)?.Descricao ?? "Sem tributação estadual vinculada",
                Produtos = group.Select(produtoEmpresa => new ProdutoListaDto()
                    {
                        Ativo = produtoEmpresa.Produto.Ativo,
                        Descricao = produtoEmpresa.Produto.Descricao.RemoverCaracteresNaoImprimiveis(),
                        CodigoInterno = produtoEmpresa.Produto.CodigoInterno,
                        CodigoBarras = produtoEmpresa.Produto.CodigoBarras,
                        UnidadeMedida = produtoEmpresa.Produto.UnidadeMedida.Sigla,
                        PrecoCusto = produtoEmpresa.Preco.Custo.Valor,
                        PrecoCustoMedio = produtoEmpresa.ValorCustoMedio,
                        PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente,
                        Quantidade = produtoEmpresa.Estoque.Quantidade,
                        QuantidadeMaxima = produtoEmpresa.Estoque.QuantidadeMaxima,
                        QuantidadeMinima = produtoEmpresa.Estoque.QuantidadeMinima,
                        CustoTotal = produtoEmpresa.Estoque.Quantidade * produtoEmpresa.Preco.Custo.Valor,
                        VendaTotal = produtoEmpresa.Estoque.Quantidade * produtoEmpresa.Preco.PrecoVendaVigente,
                        CustoMedioTotal = (produtoEmpresa.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produtoEmpresa.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                        CamposPersonalizados = CampoPersonalizadoProjection.ProjectedAsDtoReport(produtoEmpresa.ProdutoServico.CamposPersonalizado),
                        CodigoEspecificadorSubstituicaoTributaria = produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria,
                        NcmNbs = produtoEmpresa.NcmNbs.Codigo,
                    }),
            });
        }

        /// <summary>
        /// Works the same way as the state taxation report, but groups by the IBS/CBS taxation
        /// reference and reads labels from the IBS/CBS repository.
        /// </summary>
        public IEnumerable<ProdutoTributacaoDto> ObterListaProdutosTributacaoIbsCbs(string tributacaoIbsCbsReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<ProdutoServicoEmpresa> produtosServicoEmpresas;
            // An empty reference lists every active-product entry across all IBS/CBS taxations.
            if (string.IsNullOrEmpty(tributacaoIbsCbsReferencia))
            {
                produtosServicoEmpresas = _produtoServicoEmpresaRepositoryRead
                    .Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity);
            }
            else
            {
                // Matches entries on the ProdutoEmpresa IBS/CBS reference, then keeps only those
                // whose ProdutoServico is Ativo.
                produtosServicoEmpresas = _produtoServicoEmpresaRepositoryRead.GetIn(x => ((ProdutoEmpresa)x).TributacaoIbsCbsReferencia,
                    new List<ObjectId>{ HelperObjectId.TryParseReferencia(tributacaoIbsCbsReferencia) }, usuarioIdentity)
                    .Where(x => x.ProdutoServico.Ativo).ToListEmptyWhenNull();
            }

            // Only ProdutoEmpresa carries the IBS/CBS reference, so other subtypes are excluded
            // here as well.
            var produtoEmpresas = produtosServicoEmpresas.OfType<ProdutoEmpresa>().ToListEmptyWhenNull();

            // Batch-loads the IBS/CBS taxations that the kept entries point to, for the label
            // lookup below.
            var tributacoesIbsCbs =
                _tributacaoIbsCbsRepositoryRead.GetIn(x => x.Id, produtoEmpresas.Select(x => x.TributacaoIbsCbsReferencia).ToArray());

            // Groups whose key matches no fetched taxation are labelled "Sem tributação Ibs/Cbs
            // vinculada". The per-product projection mirrors the state taxation report field for
            // field.
            return produtoEmpresas.GroupBy(x => x.TributacaoIbsCbsReferencia).Select(group => new ProdutoTributacaoDto()
            {
                Tributacao = tributacoesIbsCbs.FirstOrDefault(s => s.Id == group.Key)?.Descricao ?? "Sem tributação Ibs/Cbs vinculada",
                Produtos = group.Select(produtoEmpresa => new ProdutoListaDto()
                    {
                        Ativo = produtoEmpresa.Produto.Ativo,
                        Descricao = produtoEmpresa.Produto.Descricao.RemoverCaracteresNaoImprimiveis(),
                        CodigoInterno = produtoEmpresa.Produto.CodigoInterno,
                        CodigoBarras = produtoEmpresa.Produto.CodigoBarras,
                        UnidadeMedida = produtoEmpresa.Produto.UnidadeMedida.Sigla,
                        PrecoCusto = produtoEmpresa.Preco.Custo.Valor,
                        PrecoCustoMedio = produtoEmpresa.ValorCustoMedio,
                        PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente,
                        Quantidade = produtoEmpresa.Estoque.Quantidade,
                        QuantidadeMaxima = produtoEmpresa.Estoque.QuantidadeMaxima,
                        QuantidadeMinima = produtoEmpresa.Estoque.QuantidadeMinima,
                        CustoTotal = produtoEmpresa.Estoque.Quantidade * produtoEmpresa.Preco.Custo.Valor,
                        VendaTotal = produtoEmpresa.Estoque.Quantidade * produtoEmpresa.Preco.PrecoVendaVigente,
                        CustoMedioTotal = (produtoEmpresa.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produtoEmpresa.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                        CamposPersonalizados = CampoPersonalizadoProjection.ProjectedAsDtoReport(produtoEmpresa.ProdutoServico.CamposPersonalizado),
                        CodigoEspecificadorSubstituicaoTributaria = produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria,
                        NcmNbs = produtoEmpresa.NcmNbs.Codigo,
                    }),
            });
        }
        
        /// <summary>
        /// Lists products grouped by line. Unlike the taxation reports, it does not narrow entries
        /// to ProdutoEmpresa. It adds ReferenciaCatalogo to each row and omits the substitution
        /// code and NcmNbs.
        /// </summary>
        public IEnumerable<ProdutoLinhaDto> ObterListaProdutosPorLinha(string linhaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            IEnumerable<ProdutoServicoEmpresa> produtosServicoEmpresas;
            // With no line reference, every entry matching the active-product specification is
            // reported, grouped by whatever line each one has.
            if (string.IsNullOrEmpty(linhaReferencia))
            {
                produtosServicoEmpresas = _produtoServicoEmpresaRepositoryRead
                    .Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity);
            }
            else
            {
                // Both conditions are combined into one specification, so filtering happens in the
                // query rather than in memory. ObjectId.Parse throws on a string that is not a
                // valid ObjectId.
                produtosServicoEmpresas = _produtoServicoEmpresaRepositoryRead.Find(
                    new AndSpecification<ProdutoServico>(ProdutoServicoSpecifications.PorAtivoProduto(),
                        ProdutoServicoSpecifications.AtivoPorLinha(ObjectId.Parse(linhaReferencia))), usuarioIdentity);
            }

            // The loaded entries are enumerated here to collect line ids, and again by the GroupBy
            // below.
            var linhas = _linhaRepositoryRead.GetIn(x => x.Id, produtosServicoEmpresas.Select(x => x.LinhaReferencia).ToArray());

            // Groups whose LinhaReferencia matches no fetched line are labelled "Sem linha".
            // Totals are computed as in the taxation reports, for example CustoTotal = quantity ×
            // cost.
            return produtosServicoEmpresas.GroupBy(x => x.LinhaReferencia).Select(
                linha => new ProdutoLinhaDto()
                {
                    Linha = linhas.FirstOrDefault(x => x.Id == linha.Key)?.Descricao ?? "Sem linha",
                    Produtos = linha.Select(produtoEmpresa => new ProdutoListaDto()
                    {
                        Ativo = produtoEmpresa.Produto.Ativo,
                        Descricao = produtoEmpresa.Produto.Descricao.RemoverCaracteresNaoImprimiveis(),
                        CodigoInterno = produtoEmpresa.Produto.CodigoInterno,
                        CodigoBarras = produtoEmpresa.Produto.CodigoBarras,
                        ReferenciaCatalogo = produtoEmpresa.ReferenciaCatalogo,
                        UnidadeMedida = produtoEmpresa.Produto.UnidadeMedida.Sigla,
                        PrecoCusto = produtoEmpresa.Preco.Custo.Valor,
                        PrecoCustoMedio = produtoEmpresa.ValorCustoMedio,
                        PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente,
                        Quantidade = produtoEmpresa.Estoque.Quantidade,
                        QuantidadeMaxima = produtoEmpresa.Estoque.QuantidadeMaxima,
                        QuantidadeMinima = produtoEmpresa.Estoque.QuantidadeMinima,
                        CustoTotal = produtoEmpresa.Estoque.Quantidade * produtoEmpresa.Preco.Custo.Valor,
                        VendaTotal = produtoEmpresa.Estoque.Quantidade * produtoEmpresa.Preco.PrecoVendaVigente,
                        CustoMedioTotal = (produtoEmpresa.To<ProdutoEmpresa>()?.Estoque?.Quantidade ?? 0) * produtoEmpresa.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0,
                        CamposPersonalizados = CampoPersonalizadoProjection.ProjectedAsDtoReport(produtoEmpresa.ProdutoServico.CamposPersonalizado),
                    }),
                });
        }
    }
}
