/*
 * Produces a per-product report of outgoing movement items that carry one of two tax-substitution
 * percentual types. It queries movements through composed specifications and flattens them into
 * items. It then keeps only qualifying items, groups them by product reference, and sums
 * quantities and tax amounts per group. Optionally, each group also gets one detail row per item.
 */
namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
    using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Collections.Generic;
    using System.Linq;

    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        #region MetodosPublicos

        public IEnumerable<SaidaSubstituicaoTributariaPorProdutoDto> ObterSaidaSubstituicaoTributariaPorProduto(string idEmpresa,
                                                                                                                System.DateTime dataInicial,
                                                                                                                System.DateTime dataFinal,
                                                                                                                bool mostrarDetalhes,
                                                                                                                int codigoOrigem)
        {
            // The specifications nest, with AtivoPorEmpresa(idEmpresa) innermost and each outer
            // call narrowing it further. The situation and fiscal-document filters come next, then
            // the dataInicial–dataFinal emission range, and finally codigoOrigem. The OfType step
            // silently drops any item that is not an IItemDocumentoAuxiliarProduto. The Where step
            // then keeps items that are not cancelled, whose fiscal operation moves stock, and
            // whose Percentual implements either percentual interface.
            IEnumerable<SaidaSubstituicaoTributariaPorProdutoDto> saidaSubstituicaoTributariaPorProduto = _movimentacaoRepositoryRead
                .Find(MovimentacaoSpecification.PorOrigem(MovimentacaoSpecification.PorDataEmissao(
                        MovimentacaoSpecification.PorDocumentoFiscal(
                            MovimentacaoSpecification.PorSituacaoConcluido(
                                MovimentacaoSpecification.AtivoPorEmpresa(idEmpresa))), dataInicial, dataFinal), codigoOrigem))
                .SelectMany(x => x.Itens)
                .OfType<Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto>()
                .Where(x => (!x.Cancelado && x.OperacaoFiscal.MovimentaEstoque &&
                            (x.Percentual is IPercentualCobradoAnteriormentePorSubstituicaoTributaria ||
                            x.Percentual is IPercentualSubstituicaoTributaria))).GroupBy(item => item.ProdutoServicoEmpresaReferencia)
                .Select(itemAgrupado =>
                        {
                            // A group from GroupBy always has at least one element, so
                            // FirstOrDefault does not yield null here. The code, description and
                            // NCM are read from this first item only, so items in a group are
                            // treated as sharing them.
                            Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto item = itemAgrupado.FirstOrDefault();

                            SaidaSubstituicaoTributariaPorProdutoDto saida = new SaidaSubstituicaoTributariaPorProdutoDto();

                            saida.CodigoInterno = item.ProdutoServico.CodigoInterno;
                            saida.Descricao = item.ProdutoServico.Descricao;
                            saida.Ncm = item.NCMNBS.Codigo;

                            // Quantity and net total add up every item in the group, whatever its
                            // percentual type.
                            saida.Quantidade = itemAgrupado.Sum(x => x.Quantidade);
                            saida.TotalLiquido = itemAgrupado.Sum(x => x.TotalLiquido);
                            // Only items whose Percentual is IPercentualSubstituicaoTributaria
                            // contribute here; the rest add nothing. For example, take a group
                            // with two such items with bases 100 and 50, plus one item of the
                            // other type. ValorBaseCalculoSt is 150, and the third item counts
                            // only in the retained sums below.
                            saida.ValorBaseCalculoSt = itemAgrupado
                                                            .Select(x => x.Percentual)
                                                            .OfType<IPercentualSubstituicaoTributaria>()
                                                            .Sum(x => x.ValorBaseCalculoSt);
                            saida.ValorSt = itemAgrupado
                                                .Select(x => x.Percentual)
                                                .OfType<IPercentualSubstituicaoTributaria>()
                                                .Sum(x => x.ValorSt);

                            // These four sums filter on
                            // IPercentualCobradoAnteriormentePorSubstituicaoTributaria instead. A
                            // percentual implementing both interfaces would be counted in both
                            // sets of totals.
                            saida.BaseCalculoStRetido = itemAgrupado
                                                            .Select(x => x.Percentual)
                                                            .OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                                                            .Sum(x => x.BaseCalculoStRetido);
                            
                            saida.ValorStRetido = itemAgrupado
                                                        .Select(x => x.Percentual)
                                                        .OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                                                        .Sum(x => x.ValorIcmsStRetido);
                                                        
                            saida.BaseCalculoIcmsEfetivo = itemAgrupado
                                                            .Select(x => x.Percentual)
                                                            .OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                                                            .Sum(x => x.BaseCalculoIcmsEfetivo);
                            saida.ValorIcmsEfetivo = itemAgrupado
                                                        .Select(x => x.Percentual)
                                                        .OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                                                        .Sum(x => x.ValorIcmsEfetivo);

                            // With mostrarDetalhes false, the detail list is empty and only the
                            // totals are filled. Otherwise each item becomes a row. Each
                            // HelperObject.To call that returns null makes its field 0, so a row
                            // shows only the values of the interface its percentual implements.
                            // The recipient name is passed through
                            // RemoverCaracteresNaoImprimiveis, and rows are sorted by movement
                            // number, then by that cleaned name.
                            saida.ItensMovimentacoes =
                            !mostrarDetalhes ? System.Linq.Enumerable.Empty<ItemMovimentacaoPorProdutoDto>() :
                                        itemAgrupado
                                                    .Select(i => new ItemMovimentacaoPorProdutoDto()
                                                    {
                                                        Pessoa = i.Destinatario.Nome.RemoverCaracteresNaoImprimiveis(),
                                                        NumeroMovimentacao = i.NumeroMovimentacao,
                                                        Quantidade = i.Quantidade,
                                                        TotalLiquido = i.TotalLiquido,
                                                        ValorBaseCalculoSt = HelperObject.To<IPercentualSubstituicaoTributaria>(i.Percentual)?.ValorBaseCalculoSt ?? 0,
                                                        ValorSt = HelperObject.To<IPercentualSubstituicaoTributaria>(i.Percentual)?.ValorSt ?? 0,

                                                        BaseCalculoStRetido = HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(i.Percentual)?.BaseCalculoStRetido ?? 0,
                                                        ValorStRetido = HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(i.Percentual)?.ValorIcmsStRetido ?? 0,
                                                        
                                                        BaseCalculoIcmsEfetivo = HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(i.Percentual)?.BaseCalculoIcmsEfetivo ?? 0,
                                                        ValorIcmsEfetivo = HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(i.Percentual)?.ValorIcmsEfetivo ?? 0,
                                                        PercentualBaseCalculoIcmsEfetivo = HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(i.Percentual)?.PercentualBaseCalculoIcmsEfetivo ?? 0,
                                                        PercentualIcmsEfetivo = HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(i.Percentual)?.PercentualIcmsEfetivo ?? 0
                                                    }).OrderBy(x => x.NumeroMovimentacao).ThenBy(x => x.Pessoa).ToListEmptyWhenNull();

                            // The returned DTO holds the totals of one product group; the four
                            // retained-value fields are summed only from matching percentuals.
                            return saida;
                        }).ToListEmptyWhenNull();

            // No sort is applied to the product rows themselves. They keep whatever order the
            // grouping produces; only the detail rows inside each product are ordered.
            return saidaSubstituicaoTributariaPorProduto;
        }

        #endregion
    }
}
