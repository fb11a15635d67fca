/*
 * Builds a tax substitution (ST) entries report per product for one company and date range. It
 * loads completed purchase notes filtered by entry/exit date and completed electronic entry notes
 * filtered by issue date, and merges them into one list. Every valid product item from that list
 * is grouped by product, and each group is summed into one DTO. When mostrarDetalhes is true, each
 * DTO also carries one detail line per source item; otherwise its detail list is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoEntradaRelatorioAppService : IMovimentacaoEntradaRelatorioAppService
    {
        /// <summary>
        /// Returns one EntradaSubstituicaoTributariaPorProdutoDto per product reference. Products
        /// appear in the order they are first met: items from purchase notes come before items from
        /// electronic notes.
        /// </summary>
        public IEnumerable<EntradaSubstituicaoTributariaPorProdutoDto> ObterEntradasSubstituicaoTributariaPorProduto(string idEmpresa, DateTime dataInicial, DateTime dataFinal, bool mostrarDetalhes)
        {
            // Purchase notes are filtered by entry/exit date and materialized as a list, so the
            // electronic notes can be appended to it below.
            var movimentacoes = _movimentacaoRepositoryRead
                .Find(MovimentacaoSpecification.PorDataHoraEntradaSaida(
                        MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa))),
                        dataInicial,
                        dataFinal)
                )
                .ToListEmptyWhenNull();

            // Electronic entry notes are filtered by issue date instead of entry/exit date, so the
            // two sources use different date fields for the same period.
            var movimentacoesEletronicas = _movimentacaoRepositoryRead
                .Find(MovimentacaoSpecification
                    .PorDataEmissao(MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa))), dataInicial, dataFinal));

            // AddRange enumerates the electronic query here, and those notes are placed after the
            // purchase notes.
            movimentacoes.AddRange(movimentacoesEletronicas);

            // Keeps only items that are not cancelled, whose fiscal operation moves stock, and
            // whose Percentual is either a charged-ST or a previously-retained-ST type. Items are
            // then grouped by product reference.
            var entradasPorProduto = movimentacoes
                .SelectMany(x => x.Itens)
                .OfType<IItemDocumentoAuxiliarProduto>()
                .Where(x => x.Cancelado == false &&
                            x.OperacaoFiscal.MovimentaEstoque &&
                            (x.Percentual is IPercentualCobradoAnteriormentePorSubstituicaoTributaria ||
                             x.Percentual is IPercentualSubstituicaoTributaria))
                 .GroupBy(item => item.ProdutoServicoEmpresaReferencia)
                .Select(itemAgrupado =>
                {
                    // GroupBy never yields an empty group, so this first item is always present.
                    // Its product code, description and NCM represent the whole group.
                    var itemPrincipal = itemAgrupado.FirstOrDefault();
                    // Quantity and net total add up every item in the group. The ST base and value
                    // add up only items with IPercentualSubstituicaoTributaria, and the retained
                    // and effective fields add up only the other type. Rates, CFOP and CST come
                    // from the first matching item, or 0 if none matches. Example: item A has
                    // quantity 3 and ValorSt 10, and item B has quantity 2 and ValorIcmsStRetido
                    // 4. The result is Quantidade 5, ValorSt 10, ValorStRetido 4, with
                    // PercentualIcmsSt taken from A.
                    var retorno = new EntradaSubstituicaoTributariaPorProdutoDto
                    {
                        CodigoInterno = itemPrincipal.ProdutoServico.CodigoInterno,
                        Descricao = itemPrincipal.ProdutoServico.Descricao,
                        Ncm = itemPrincipal.NCMNBS.Codigo,
                        Quantidade = itemAgrupado.Sum(x => x.Quantidade),
                        TotalLiquido = itemAgrupado.Sum(x => x.TotalLiquido),
                        ValorBaseCalculoSt = itemAgrupado.Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>()
                            .Sum(x => x.ValorBaseCalculoSt),
                        ValorSt = itemAgrupado.Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>()
                            .Sum(x => x.ValorSt),
                        PercentualIcmsSt = itemAgrupado.Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>().FirstOrDefault()?.PercentualIcms ?? 0,
                        PercentualMva = itemAgrupado.Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>().FirstOrDefault()?.PercentualMva ?? 0,
                        Cfop = itemAgrupado.Select(x => x.OperacaoFiscal).FirstOrDefault()?.Cfop.Codigo ?? 0,
                        CstCsosn = itemAgrupado.Select(x => x.Percentual).FirstOrDefault()?.SituacaoTributaria.Codigo ?? 0,
                        BaseCalculoStRetido = itemAgrupado.Select(x => x.Percentual).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                            .Sum(x => x.BaseCalculoStRetido),
                        ValorStRetido = itemAgrupado.Select(x => x.Percentual).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().Sum(x => x.ValorIcmsStRetido),
                        BaseCalculoIcmsEfetivo =
                            itemAgrupado.Select(x => x.Percentual).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().Sum(x => x.BaseCalculoIcmsEfetivo),
                        ValorIcmsEfetivo = itemAgrupado.Select(x => x.Percentual).OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().Sum(x => x.ValorIcmsEfetivo)
                    };

                    // Each detail line reads the ST or retained fields through To<>, and a field
                    // is 0 when To yields null. Detail lines also expose the two effective-rate
                    // percentages, which the summary does not. Lines are ordered by movement
                    // number, then by person name.
                    IEnumerable<ItemMovimentacaoPorProdutoDto> itensMovimentacoes = mostrarDetalhes ?
                        itemAgrupado
                            .Select(i => new ItemMovimentacaoPorProdutoDto()
                            {
                                Pessoa = i.Destinatario.Nome.RemoverCaracteresNaoImprimiveis(),
                                NumeroMovimentacao = i.NumeroMovimentacao,
                                Quantidade = i.Quantidade,
                                TotalLiquido = i.TotalLiquido,
                                ValorBaseCalculoSt = i.Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorBaseCalculoSt ?? 0,
                                ValorSt = i.Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorSt ?? 0,
                                PercentualIcmsSt = i.Percentual.To<IPercentualSubstituicaoTributaria>()?.PercentualIcms ?? 0,
                                PercentualMva = i.Percentual.To<IPercentualSubstituicaoTributaria>()?.PercentualMva ?? 0,
                                Cfop = i.OperacaoFiscal.Cfop.Codigo,
                                CstCsosn = i.Percentual.SituacaoTributaria.Codigo,
                                BaseCalculoStRetido = i.Percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.BaseCalculoStRetido ?? 0,
                                ValorStRetido = i.Percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.ValorIcmsStRetido ?? 0,
                                BaseCalculoIcmsEfetivo = i.Percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.BaseCalculoIcmsEfetivo ?? 0,
                                ValorIcmsEfetivo = i.Percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.ValorIcmsEfetivo ?? 0,
                                PercentualBaseCalculoIcmsEfetivo = i.Percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.PercentualBaseCalculoIcmsEfetivo ?? 0,
                                PercentualIcmsEfetivo = i.Percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()?.PercentualIcmsEfetivo ?? 0
                            })
                            .OrderBy(x => x.NumeroMovimentacao)
                            .ThenBy(x => x.Pessoa)
                            .ToListEmptyWhenNull() : Enumerable.Empty<ItemMovimentacaoPorProdutoDto>();
                    // The details are attached after the object initializer because they are built
                    // from the same group in a separate step.
                    retorno.ItensMovimentacoes = itensMovimentacoes;
                    // The lambda returns the filled DTO, so each product group becomes exactly one
                    // report entry.
                    return retorno;

                })
                .ToListEmptyWhenNull();
            // The result is materialized with ToListEmptyWhenNull, so the grouping and sums run
            // once in this method and not each time the caller enumerates the result.
            return entradasPorProduto;
        }


    }
}
