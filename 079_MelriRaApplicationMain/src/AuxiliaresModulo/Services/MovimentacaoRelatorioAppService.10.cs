/*
 * Builds the SistematicaAtacadista ICMS assessment for the user's company over a date range. It
 * loads concluded movements and splits them into exit fiscal documents and entry purchase
 * documents. It keeps only uncancelled ICMS items of products flagged SistematicaAtacadista and
 * groups the entry items by CFOP into result rows. Those rows use a single average rate taken from
 * the exit items. Every row then receives the same list of exit CFOP summaries.
 */
namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        public IEnumerable<ApuracaoSistematicaAtacadistaDto> ObterApuracoesSistematicaAtacadista(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            #region Specification

            // Base filter shared by both queries below: active movements of the user's company
            // whose situation is concluded.
            var specificationConcluido = MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));

            // Exits need an emission date inside the range and one of the six chained types (the
            // OrPorTipo calls wrap PorTipo<CupomFiscal>).
            var specificationSaidas = MovimentacaoSpecification.And(MovimentacaoSpecification.PorDataEmissao(specificationConcluido, dataInicial, dataFinal),
                                                                               MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                                                                   MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                                                                                       MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                                                                                           MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                                                                               MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                                                                                   MovimentacaoSpecification.PorTipo<CupomFiscal>()))))));

            // Entry dates are read differently per type: NotaFiscalCompra by its entry/exit
            // date-time, NotaFiscalEletronicaEntrada by its emission date-time.
            var specificationEntradas = MovimentacaoSpecification.And(specificationConcluido,
                                                                            MovimentacaoSpecification.Or(
                                                                                MovimentacaoSpecification
                                                                                    .PorTipo<NotaFiscalCompra>(MovimentacaoSpecification
                                                                                                                   .PorDataHoraEntradaSaida(dataInicial, dataFinal)),

                                                                                MovimentacaoSpecification
                                                                                    .PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification
                                                                                                                              .PorDataHoraEmissao(dataInicial, dataFinal))));

            #endregion

            // OfType discards any matched movement that is not a DocumentoFiscal.
            var documentosFiscaisSaida = _movimentacaoRepositoryRead.Find(specificationSaidas).OfType<DocumentoFiscal>();

            var documentosFiscaisEntrada = _movimentacaoRepositoryRead.Find(specificationEntradas).OfType<DocumentoFiscal>();

            // Each item filter below calls Any on this sequence, so every candidate item scans the
            // flagged product list.
            var produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead
                .ObterListaProdutos(usuarioIdentity).Where(x => x.SistematicaAtacadista);

            // Entry items come only from documents of Tipo NotaFiscal or NotaFiscalEletronica.
            // These LINQ queries are lazy, so every later Sum or GroupBy enumerates them again.
            var itensEntrada = documentosFiscaisEntrada
                .Where(m => m.Tipo == TipoMovimentacao.NotaFiscal || m.Tipo == TipoMovimentacao.NotaFiscalEletronica)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>()
                                  .Where(x => !x.Cancelado
                                              && x.Tributacao == Tributacao.Icms && produtosServicosEmpresa.Any(p => p.Id == x.ProdutoServicoEmpresaReferencia)));

            // Exit items use the opposite Tipo test and the same item rules: not cancelled, ICMS
            // taxation, product in the flagged list.
            var itensSaida = documentosFiscaisSaida
                .Where(m => m.Tipo != TipoMovimentacao.NotaFiscal && m.Tipo != TipoMovimentacao.NotaFiscalEletronica)
                .SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>()
                                  .Where(x => !x.Cancelado
                                              && x.Tributacao == Tributacao.Icms && produtosServicosEmpresa.Any(p => p.Id == x.ProdutoServicoEmpresaReferencia)));

            // These are percent values that get divided by 100 where they are applied, so 35 means
            // 35%.
            const decimal percentualAgregado = 35;
            const decimal percentualRecolhimentoEstadual = 1.1M;
            const decimal percentualRecolhimentoInterestadual = 6;

            // Uses Total, while the per-CFOP sums below use TotalLiquido.
            var totalItens = itensSaida.Sum(x => x.Total);
            var ibmsMediaPonderada = itensSaida.OfType<IItemDocumentoFiscalProduto>().Sum(i => HelperObject.To<IPercentualTributado>(i.Percentual)?.Valor ?? 0);
            // The average rate is the summed tax value divided by the summed item total: a sum of
            // 180 over a total of 1000 gives 0.18. When the tax sum is zero, the division is
            // skipped and the rate is 0.
            var aliquotaMedia = ibmsMediaPonderada == 0 ? 0 : ibmsMediaPonderada / totalItens;

            // Base 1000 at 1.1 gives 11.
            Func<decimal, decimal, decimal> CalcularRecolhimento = (baseCalculo, percentual) => ((baseCalculo * percentual) / 100);

            // Credit is the added value times the average rate, minus the credited ICMS plus the
            // recolhimento. A zero percentage returns 0, so only the column whose percentage was
            // set gets a credit.
            Func<decimal, decimal, decimal, decimal, decimal, decimal> CalcularCreditoPresumido
                = (valorAgregado, aliquotaMediaLocal, icmsCreditado, valorContabil, percentualRecolhimento) =>
                {
                    if (percentualRecolhimento == 0)
                        return 0;
                    var recolhimentoReferente1 = (valorContabil * percentualRecolhimento) / 100;
                    return (valorAgregado * aliquotaMediaLocal) - (icmsCreditado + recolhimentoReferente1);
                };

            var apuracoes = itensEntrada
                .GroupBy(g => new { g.OperacaoFiscal.Cfop.Codigo })
                .Select(grupo =>
                {
                    // Per-CFOP accounting value of the entry items.
                    var valorContabil = grupo.Sum(i => i.TotalLiquido);
                    // Credited ICMS adds the Valor of each product item's Percentual. Items whose
                    // Percentual does not convert to IPercentualTributado add 0.
                    var icmsCreditado = grupo.OfType<IItemDocumentoFiscalProduto>().Sum(i => HelperObject.To<IPercentualTributado>(i.Percentual)?.Valor ?? 0);

                    // Adds the fixed 35% margin: 1000 becomes 1350.
                    var valorAdicionadoAgregado = valorContabil + (valorContabil * percentualAgregado) / 100;

                    decimal percentualRecolhimento1 = 0, percentualRecolhimento2 = 0;

                    // A group goes to the interstate column only when every item is interstate. A
                    // mixed group falls into the state column. The unused percentage stays 0.
                    if (grupo.All(x => x.OperacaoFiscal.Interestadual))
                    {
                        percentualRecolhimento2 = percentualRecolhimentoInterestadual;
                    }
                    else
                    {
                        percentualRecolhimento1 = percentualRecolhimentoEstadual;
                    }

                    // Example for a state group with valorContabil 1000, icmsCreditado 120 and
                    // aliquotaMedia 0.18: RecolhimentoReferente1 is 11. CreditoPresumido1 is 1350
                    // × 0.18 − (120 + 11) = 112. The second column's values are 0.
                    return new ApuracaoSistematicaAtacadistaDto
                    {
                        Cfop = grupo.Key.Codigo,
                        ValorContabil = valorContabil,
                        IcmsCreditado = icmsCreditado,

                        Agregado = percentualAgregado, //35.00M
                        ValorAgregado = valorAdicionadoAgregado,

                        RecolhimentoReferente1 = CalcularRecolhimento(valorContabil, percentualRecolhimento1),
                        RecolhimentoReferente2 = CalcularRecolhimento(valorContabil, percentualRecolhimento2),

                        CreditoPresumido1 = CalcularCreditoPresumido(valorAdicionadoAgregado, aliquotaMedia, icmsCreditado, valorContabil, percentualRecolhimento1),
                        CreditoPresumido2 = CalcularCreditoPresumido(valorAdicionadoAgregado, aliquotaMedia, icmsCreditado, valorContabil, percentualRecolhimento2)
                    };
                }).ToList();

            var apuracoesSaida = itensSaida
                .GroupBy(g => new { g.OperacaoFiscal.Cfop.Codigo })
                .Select(grupo =>
                {
                    // Same aggregation per exit CFOP. Here the tax sum is reported as ICMS due.
                    var valorContabilSaida = grupo.Sum(i => i.TotalLiquido);
                    var icmsDevido = grupo.OfType<IItemDocumentoFiscalProduto>().Sum(i => HelperObject.To<IPercentualTributado>(i.Percentual)?.Valor ?? 0);

                    // Every exit row repeats the single average rate computed over all exit items.
                    return new ApuracaoSistematicaAtacadistaSaidaDto
                    {
                        Cfop = grupo.Key.Codigo,
                        ValorContabilSaida = valorContabilSaida,
                        IcmsDevido = icmsDevido,
                        AliquotaMedia = aliquotaMedia
                    };
                }).ToList();

            // With no exit items, an empty summary is added so each entry row still carries one
            // exit entry.
            if (!apuracoesSaida.Any())
                apuracoesSaida.Add(new ApuracaoSistematicaAtacadistaSaidaDto());

            // Every entry row receives the same summary object references, so a change to one
            // row's exit summary shows in all rows.
            foreach (var item in apuracoes)
                item.ApuracaoSaida.AddRange(apuracoesSaida);

            // When there are no entry items the result is empty and the exit summaries are not
            // returned at all.
            return apuracoes;
        }
    }
}
