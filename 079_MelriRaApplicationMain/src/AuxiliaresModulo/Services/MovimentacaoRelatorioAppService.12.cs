/*
 * Builds an ICMS summary for the signed-in user's company over a date range. It selects concluded,
 * active movements of that company and splits them into two sets: output documents filtered by
 * emission date, and purchase or electronic entry notes. It also reads active CTRC records whose
 * usage date falls in the period. Each of the three sources is grouped by CFOP code into totals,
 * and the three lists are returned together in one DTO.
 */
using System;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        /// <summary>
        /// Both bounds are inclusive. Each list in the result is empty when no matching records
        /// exist.
        /// </summary>
        public ApuracaoIcmsDto ObterApuracoesIcms(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Base filter shared by both movement queries: active movements of the user's company
            // whose situation is concluded.
            var spec = MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));
            // The nested OrPorTipo calls build a single OR across six output document types,
            // combined with an emission-date filter on the base spec.
            var specSaidas = MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorDataEmissao(spec, dataInicial, dataFinal),
                MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                    MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>(
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>(
                                MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                    MovimentacaoSpecification.PorTipo<CupomFiscal>()))))));
            // Each entry type uses its own date: purchase notes are matched by entry/exit
            // date-time, and electronic entry notes by emission date-time.
            var specEntradas = MovimentacaoSpecification.And(spec,
                MovimentacaoSpecification.Or(
                    MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal)),
                    MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification.PorDataHoraEmissao(dataInicial, dataFinal))));

            // OfType keeps only DocumentoFiscal instances, because the CFOP grouping below needs
            // their Itens.
            var movimentacoes = _movimentacaoRepositoryRead.Find(specSaidas).OfType<DocumentoFiscal>();
            var movimentacoesDevolucao = _movimentacaoRepositoryRead.Find(specEntradas).OfType<DocumentoFiscal>();
            // ObjectId.Parse throws if IdEmpresa is not a valid ObjectId string. The range runs
            // from the start of dataInicial's day to the ToFinalDia value of dataFinal.
            var movimentacoesCtrc = _movimentacaoCtrcRepositoryRead.GetByFields(x => x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)),
                                                                                x => x.Ativo,
                                                                                x => x.DataUtilizacao >= dataInicial.Date && x.DataUtilizacao <= dataFinal.ToFinalDia());

            // Cancelled items are skipped. ValorContabil sums TotalLiquido over every item, but
            // the tax columns count only product items. Base and ICMS come from taxed percentages,
            // with any other percentage adding zero. Isento and Outros sum TotalLiquido for
            // non-taxed and previously-ST-charged percentages. Example: CFOP 5102 with a taxed
            // item (100, base 100, ICMS 18) and a non-taxed item (50) gives contábil 150, base
            // 100, ICMS 18, isento 50, outros 0.
            var entradas = movimentacoesDevolucao.SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(x => !x.Cancelado)).GroupBy(item => item.OperacaoFiscal.Cfop.Codigo)
                                        .Select(itens => new ApuracaoIcmsItemDto
                                        {
                                            Cfop = itens.Key,
                                            ValorContabil = itens.Sum(i => i.TotalLiquido),
                                            ValorBaseIcms = itens.OfType<IItemDocumentoFiscalProduto>().Sum(i => i.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? decimal.Zero),
                                            ValorIcms = itens.OfType<IItemDocumentoFiscalProduto>().Sum(i => i.Percentual.To<IPercentualTributado>()?.Valor ?? decimal.Zero),
                                            ValorIsento = itens.OfType<IItemDocumentoFiscalProduto>().Where(i => i.Percentual.Is<IPercentualNaoTributado>()).Sum(i => i.TotalLiquido),
                                            ValorOutros = itens.OfType<IItemDocumentoFiscalProduto>().Where(i => i.Percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()).Sum(i => i.TotalLiquido)
                                        }).ToList();
            // Uses the same per-CFOP calculation as the entries, applied to the output documents.
            var saidas = movimentacoes.SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(x => !x.Cancelado)).GroupBy(item => item.OperacaoFiscal.Cfop.Codigo)
                                        .Select(itens => new ApuracaoIcmsItemDto
                                        {
                                            Cfop = itens.Key,
                                            ValorContabil = itens.Sum(i => i.TotalLiquido),
                                            ValorBaseIcms = itens.OfType<IItemDocumentoFiscalProduto>().Sum(i => i.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? decimal.Zero),
                                            ValorIcms = itens.OfType<IItemDocumentoFiscalProduto>().Sum(i => i.Percentual.To<IPercentualTributado>()?.Valor ?? decimal.Zero),
                                            ValorIsento = itens.OfType<IItemDocumentoFiscalProduto>().Where(i => i.Percentual.Is<IPercentualNaoTributado>()).Sum(i => i.TotalLiquido),
                                            ValorOutros = itens.OfType<IItemDocumentoFiscalProduto>().Where(i => i.Percentual.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()).Sum(i => i.TotalLiquido)
                                        }).ToList();

            // CTRC records carry their own totals, so isento and outros are summed from
            // TotalIsento and TotalOutras rather than derived from the percentage type.
            var entradasCtrc = movimentacoesCtrc.Where(x => !x.Cancelado).GroupBy(item => item.OperacaoFiscal.Cfop.Codigo)
                                                .Select(itens => new ApuracaoIcmsItemDto
                                                {
                                                    Cfop = itens.Key,
                                                    ValorContabil = itens.Sum(i => i.Total),
                                                    ValorBaseIcms = itens.Sum(i => i.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? decimal.Zero),
                                                    ValorIcms = itens.Sum(i => i.Percentual.To<IPercentualTributado>()?.Valor ?? decimal.Zero),
                                                    ValorIsento = itens.Sum(i => i.TotalIsento),
                                                    ValorOutros = itens.Sum(i => i.TotalOutras)
                                                }).ToList();

            // The entries and outputs are not merged, so a CFOP can appear in more than one list.
            return new ApuracaoIcmsDto { Entradas = entradas, Saidas = saidas, EntradasCtrc = entradasCtrc };
        }
    }
}
