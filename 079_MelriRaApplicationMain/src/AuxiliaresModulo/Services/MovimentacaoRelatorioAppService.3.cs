/*
 * Builds a summary of fiscal item totals for one origin and date range of the user's company,
 * grouped by CFOP and tax codes, plus a list of cancelled documents and inutilized number ranges.
 * Movements come from the movement read repository and inutilizações from their own read
 * repository, each filtered by a specification chain, and the two are joined only in memory. Items
 * of concluded fiscal documents feed six groupings that differ only in which tax code forms the
 * key and whether the day is part of it. The sorted lists are returned together in one
 * ResumoDiarioPorCfopDto.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        /// <summary>
        /// Selects movements of origin.Codigo whose date, read according to codigoTipoFiltroData,
        /// lies between dataInicial and dataFinal; usuarioIdentity supplies only IdEmpresa, which
        /// scopes both queries.
        /// </summary>
        public async Task<ResumoDiarioPorCfopDto> ObterTotalizacaoCfopPorDia(CodigoDescricaoDto origem, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, IUsuarioIdentity usuarioIdentity)
        {
            // Resolves the numeric filter type to the object PorData uses to pick which movement
            // date is compared with the range.
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            // Specifications nest inside-out: active for the company, then date range, then
            // origin, so all three conditions reach the repository in one query.
            var specificationMovimentoC = MovimentacaoSpecification.PorOrigem(MovimentacaoSpecification.PorData(MovimentacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), tipoFiltroData, dataInicial, dataFinal), origem.Codigo);
            var movimentos = await _movimentacaoRepositoryRead.FindAsync(specificationMovimentoC);

            // Only inutilizações with situation Ok are kept; no date condition is added here,
            // because the period is checked later in memory.
            var inutilizacaoSpecification = InutilizacaoSpecification.PorSituacao(InutilizacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), SituacaoInutilizacao.Ok);

            // Origin 8 narrows to PorNFCe, and origins 11 and 3 narrow to PorNFe; any other origin
            // keeps every Ok inutilização of the company.
            if (origem.Codigo == 8)
                inutilizacaoSpecification = InutilizacaoSpecification.PorNFCe(inutilizacaoSpecification);
            else if (origem.Codigo == 11 || origem.Codigo == 3)
                inutilizacaoSpecification = InutilizacaoSpecification.PorNFe(inutilizacaoSpecification);

            // Loaded synchronously, unlike the movements above.
            var inutilizacoes = _inutilizacaoRepositoryRead.Find(inutilizacaoSpecification);

            // Only concluded movements that are DocumentoFiscal contribute, and within them only
            // non-cancelled items implementing IItemDocumentoAuxiliarProduto; building a list once
            // lets the six groupings below reuse it without re-running this chain.
            var itens = movimentos.Where(x => x.Situacao is Concluido).OfType<DocumentoFiscal>()
                                                            .ToListEmptyWhenNull()
                                                            .SelectMany(m => m.ItensBase)
                                                            .OfType<IItemDocumentoAuxiliarProduto>()
                                                            .Where(z => !z.Cancelado).ToListEmptyWhenNull();

            // Daily key is the item's calendar date, Percentual situation code and CFOP; the code
            // is zero-padded to three digits, so 60 becomes "060", and each group sums
            // TotalLiquido.
            var result1 = itens.GroupBy(g => new { g.DataHora.Date, g.Percentual.SituacaoTributaria.Codigo, g.OperacaoFiscal.Cfop.Cfop })
                                .Select(s => new ItemResumoDiarioPorCfopDto
                                {
                                    Data = s.Key.Date,
                                    Cfop = s.Key.Cfop,
                                    CstCsosn = s.Key.Codigo.ToString("000"),
                                    Total = s.Sum(i => i.TotalLiquido)
                                });

            // Same sum without the date in the key, giving one line per code and CFOP for the
            // whole period.
            var result2 = itens.GroupBy(g => new { g.Percentual.SituacaoTributaria.Codigo, g.OperacaoFiscal.Cfop.Cfop })
                              .Select(s => new ResumoTotalPorCfop
                              {
                                  Cfop = s.Key.Cfop,
                                  CstCsosn = s.Key.Codigo.ToString("000"),
                                  Total = s.Sum(i => i.TotalLiquido)
                              });

            // The PIS and COFINS groupings mirror the two above but take the code from
            // CstPISCOFINS and pad it to two digits, so 1 becomes "01"; the text still goes into
            // CstCsosn.
            var result3 = itens.GroupBy(g => new { g.DataHora.Date, g.PIS.CstPISCOFINS.Codigo, g.OperacaoFiscal.Cfop.Cfop })
                                .Select(s => new ItemResumoDiarioPorCfopDto
                                {
                                    Data = s.Key.Date,
                                    Cfop = s.Key.Cfop,
                                    CstCsosn = s.Key.Codigo.ToString("00"),
                                    Total = s.Sum(i => i.TotalLiquido)
                                });

            var result4 = itens.GroupBy(g => new { g.DataHora.Date, g.COFINS.CstPISCOFINS.Codigo, g.OperacaoFiscal.Cfop.Cfop })
                                .Select(s => new ItemResumoDiarioPorCfopDto
                                {
                                    Data = s.Key.Date,
                                    Cfop = s.Key.Cfop,
                                    CstCsosn = s.Key.Codigo.ToString("00"),
                                    Total = s.Sum(i => i.TotalLiquido)
                                });

            var result5 = itens.GroupBy(g => new { g.PIS.CstPISCOFINS.Codigo, g.OperacaoFiscal.Cfop.Cfop })
                                .Select(s => new ResumoTotalPorCfop
                                {
                                    Cfop = s.Key.Cfop,
                                    CstCsosn = s.Key.Codigo.ToString("00"),
                                    Total = s.Sum(i => i.TotalLiquido)
                                });

            var result6 = itens.GroupBy(g => new { g.COFINS.CstPISCOFINS.Codigo, g.OperacaoFiscal.Cfop.Cfop })
                                .Select(s => new ResumoTotalPorCfop
                                {
                                    Cfop = s.Key.Cfop,
                                    CstCsosn = s.Key.Codigo.ToString("00"),
                                    Total = s.Sum(i => i.TotalLiquido)
                                });

            // Cancelled fiscal documents are dated by ObterDataEfetivacao and labelled with their
            // own situation description; their period filter comes only from the movement
            // specification.
            var rcanc = movimentos.Where(x => x.Situacao is Cancelado).OfType<DocumentoFiscal>()
                                  .ToListEmptyWhenNull().Select(m =>
                                        new ResumoCanceladasInutilizadasDto()
                                        {
                                            Data = m.ObterDataEfetivacao(),
                                            Situacao = m.Situacao.Descricao,
                                            Numero = m.Numero.ToString()
                                        });

            // The period runs from the start of dataInicial's day to dataFinal.ToFinalDia(); a
            // range with NumeroInicial 10 and NumeroFinal 12 shows as "10 - 12", while equal
            // numbers show one value such as "7".
            var rinut = inutilizacoes.Where(x => x.Historico.DataHora >= dataInicial.Date && x.Historico.DataHora <= dataFinal.ToFinalDia())
                                     .Select(i =>
                                     new ResumoCanceladasInutilizadasDto
                                     {
                                         Data = i.Historico.DataHora,
                                         Situacao = "Inutilizado",
                                         Numero = i.NumeroInicial == i.NumeroFinal ? i.NumeroFinal.ToString() : string.Format("{0} - {1}", i.NumeroInicial, i.NumeroFinal)
                                     });

            // Cancelled documents and inutilizações share one list, sorted together by date below.
            var rcanInut = rcanc.Concat(rinut);

            // Daily lists sort by date, then by padded code text, so "010" comes before "060";
            // period totals sort by CFOP only.
            return new ResumoDiarioPorCfopDto
            {
                ItensResumoDiarioPorCfop = result1.OrderBy(x => x.Data).ThenBy(x => x.CstCsosn).ToListEmptyWhenNull(),
                ResumoTotalPorCfop = result2.OrderBy(x => x.Cfop).ToListEmptyWhenNull(),
                ItensResumoDiarioPorCfopPis = result3.OrderBy(x => x.Data).ThenBy(x => x.CstCsosn).ToListEmptyWhenNull(),
                ItensResumoDiarioPorCfopCofins = result4.OrderBy(x => x.Data).ThenBy(x => x.CstCsosn).ToListEmptyWhenNull(),
                ResumoTotalPorCfopPis = result5.OrderBy(x => x.Cfop).ToListEmptyWhenNull(),
                ResumoTotalPorCfopCofins = result6.OrderBy(x => x.Cfop).ToListEmptyWhenNull(),
                ResumoCanceladasInutilizadas = rcanInut.OrderBy(x => x.Data).ToListEmptyWhenNull()
            };
        }
    }
}
