/*
 * Builds two fiscal reports from concluded movements loaded through the read repository: a CFOP
 * totalization per document and a PIS/COFINS summary of items. Each method turns a numeric
 * date-filter code into a TipoFiltroData, then composes a specification from the active/company
 * filter, the date range and the concluded situation. It loads the matching movements once and
 * aggregates their items in memory with LINQ. The CFOP method is async and picks document types by
 * the saida flag. The PIS/COFINS method is synchronous and can also narrow by origin and operation
 * nature.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {

        /// <summary>
        /// Returns one row per document number, movement type and CFOP, with the summed net total
        /// of that document's items. When operacaoFiscalReferencia is given, rows are narrowed
        /// afterwards to the CFOP of that fiscal operation.
        /// </summary>
        public async Task<IEnumerable<ItemResumoPorCfopDto>> ObterTotalizacaoCfop(bool saida, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            TipoFiltroData tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);
            // Stays empty when no reference is passed; it is read only by the final filter, and
            // only when a reference exists.
            string codigoCfop = string.Empty;
            if (!HelperString.IsNullOrEmpty(operacaoFiscalReferencia))
            {
                // Only the CFOP code of the looked-up operation is kept, so the final filter
                // matches every item whose operation shares that CFOP, not just items of this
                // operation.
                OperacaoFiscal operacaoFiscal = _operacaoFiscalRepositoryRead.GetById(HelperObjectId.TryParseReferencia(operacaoFiscalReferencia));
                codigoCfop = operacaoFiscal.Cfop.Cfop;
            }

            // With consolidado true the company restriction is dropped and active movements of all
            // companies in the period are considered; otherwise only the user's IdEmpresa is used.
            ISpecification<Movimentacao> specificationPorEmpresa = !consolidado ?
                MovimentacaoSpecification.PorData(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), tipoFiltroData, dataInicial, dataFinal)
                : MovimentacaoSpecification.PorData(EntitySpecification<Movimentacao>.Ativo(), tipoFiltroData, dataInicial, dataFinal);

            ISpecification<Movimentacao> specification;
            if (saida)
            {
                // Output branch: concluded movements that satisfy the NFC-e condition, combined
                // with the nested OrPorTipo chain over the six sale document types from
                // CupomFiscal up to NotaFiscalConsumidorEletronica.
                specification =
                    MovimentacaoSpecification.And
                    (
                        MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(MovimentacaoSpecification.PorSituacaoConcluido(specificationPorEmpresa)),
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>
                        (
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalServico>
                            (
                                MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>
                                (
                                    MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>
                                    (
                                        MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>
                                        (
                                            MovimentacaoSpecification.PorTipo<CupomFiscal>()
                                        )
                                    )
                                )
                            )
                        )
                    );
            }
            else
            {
                // Entry branch: concluded movements of type NotaFiscalCompra or
                // NotaFiscalEletronicaEntrada.
                specification =
                    MovimentacaoSpecification.And
                    (
                        MovimentacaoSpecification.PorSituacaoConcluido(specificationPorEmpresa),
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>
                        (
                            MovimentacaoSpecification.PorTipo<NotaFiscalCompra>()
                        )
                    );
            }

            // The whole specification is handed to the repository in a single query; all further
            // work is done on the returned movements in memory.
            IEnumerable<Movimentacao> movimentacoes = await _movimentacaoRepositoryRead.FindAsync(specification);

            // Only DocumentoFiscal movements contribute, and only their items implementing
            // IItemDocumentoAuxiliar. A document whose items use two CFOPs yields two rows: note
            // 10 with items of 100 and 50 on 5102 and 30 on 5405 gives (10, 5102, 150) and (10,
            // 5405, 30). GroupBy and Select are deferred until the caller enumerates.
            IEnumerable<ItemResumoPorCfopDto> itens = movimentacoes.OfType<DocumentoFiscal>()
                                .ToListEmptyWhenNull().SelectMany(m => m.Itens)
                                .OfType<IItemDocumentoAuxiliar>()
                                .ToListEmptyWhenNull()
                                .GroupBy(g => new { g.NumeroMovimentacao, g.TipoMovimentacao, Cfop = g.OperacaoFiscal.Cfop.Cfop })
                                .Select(s =>
                                        new ItemResumoPorCfopDto
                                        {
                                            Numero = s.Key.NumeroMovimentacao,
                                            Tipo = s.Key.TipoMovimentacao.RetornarDescricaoCurta(),
                                            Cfop = s.Key.Cfop,
                                            Total = s.Sum(i => i.TotalLiquido)
                                        });

            // The CFOP filter runs after grouping, comparing the grouped CFOP string to codigoCfop
            // by exact equality.
            return HelperString.IsNullOrEmpty(operacaoFiscalReferencia) ? itens : itens.Where(x => x.Cfop.Equals(codigoCfop));
        }

        /// <summary>
        /// Flattens the non-cancelled fiscal items of the user's company's concluded movements in
        /// the period and origin. It returns that flat list together with a PIS grouping and a
        /// COFINS grouping of the same items.
        /// </summary>
        public ResumoPisCofinsDto ObterItensMovimentadosPorTipoMovimento(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, int cstPisCofins, int naturezaOperacao, int origemMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            TipoFiltroData tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            // The company restriction is always applied here; there is no consolidated option as
            // in ObterTotalizacaoCfop.
            ISpecification<Movimentacao> specification =
                MovimentacaoSpecification.PorOrigem(
                MovimentacaoSpecification.PorData(
                    MovimentacaoSpecification.PorSituacaoConcluido(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), tipoFiltroData, dataInicial, dataFinal), origemMovimentacao);


            // A value of zero or below means no restriction by operation nature.
            if (naturezaOperacao > 0)
            {
                specification = MovimentacaoSpecification.PorNaturezaOperacao(specification, naturezaOperacao);
            }

            // Synchronous query, unlike the awaited FindAsync in ObterTotalizacaoCfop.
            IEnumerable<Movimentacao> movimentacoes = _movimentacaoRepositoryRead.Find(specification);

            List<ItemRelatorioBaseDto> temp = new List<ItemRelatorioBaseDto>();
            foreach (Movimentacao movimentacao in movimentacoes)
            {
                // Only items implementing IItemDocumentoFiscal and not marked Cancelado are
                // flattened, so movements with no such items add nothing to temp.
                foreach (IItemDocumentoFiscal item in movimentacao.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado))
                {
                    // Rate, base and value are read through optional interfaces on each tax
                    // object. When the PIS or COFINS object does not expose one, the field falls
                    // back to 0. Serie is empty for movements that are not a DocumentoFiscal.
                    temp.Add(new ItemRelatorioBaseDto
                    {
                        CodigoCofins = item.COFINS.CstPISCOFINS.Codigo,
                        Cancelado = item.Cancelado,
                        DescricaoCofins = item.COFINS.CstPISCOFINS.Descricao.ToStringEmptyWhenNull(),
                        PercentualCofins = item.COFINS.To<IAliquota>()?.Percentual ?? 0,
                        BaseCofins = item.COFINS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0,
                        ValorCofins = item.COFINS.To<IValor>()?.Valor ?? 0,
                        CodigoPis = item.PIS.CstPISCOFINS.Codigo,
                        DescricaoPis = item.PIS.CstPISCOFINS.Descricao.ToStringEmptyWhenNull(),
                        PercentualPis = item.PIS.To<IAliquota>()?.Percentual ?? 0,
                        BasePis = item.PIS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0,
                        ValorPis = item.PIS.To<IValor>()?.Valor ?? 0,
                        CodigoInterno = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        Quantidade = item.Quantidade,
                        PrecoUnitario = item.PrecoUnitario,
                        TotalDesconto = item.TotalDesconto,
                        TotalLiquido = item.Total,
                        TotalLiquidoParaSum = item.Cancelado ? 0 : item.Total,
                        Origem = movimentacao.Tipo.RetornarDescricao().ToStringEmptyWhenNull(),
                        NumeroMovimentacao = movimentacao.Numero,
                        Serie = movimentacao.To<DocumentoFiscal>()?.Serie.ToStringEmptyWhenNull() ?? string.Empty,
                        DataMovimentacao = movimentacao.DataHoraEmissao
                    });
                }
            }

            // A cstPisCofins of 0 keeps every item; otherwise only items whose PIS CST code equals
            // it. Groups are keyed by code, description and rate, so the same CST at two rates
            // forms two groups. Two CST 1 items at 1.65% with bases 100 and 200 and PIS 1.65 and
            // 3.30 give TotalBase 300 and TotalPisCofins 4.95. Total sums the items' net totals.
            IEnumerable <ItemRelatorioPisCofinsDto> itensPis = temp.Where(x => cstPisCofins == 0 || x.CodigoPis.Equals(cstPisCofins))
                                              .GroupBy(g => new { Codigo = g.CodigoPis, Descricao = g.DescricaoPis, g.PercentualPis })
                                              .Select(g => new ItemRelatorioPisCofinsDto
                                              {
                                                  Codigo = g.Key.Codigo,
                                                  Descricao = g.Key.Descricao,
                                                  Percentual = g.Key.PercentualPis,
                                                  TotalBase = g.Sum(b => b.BasePis),
                                                  Total = g.Sum(b => b.TotalLiquido),
                                                  TotalPisCofins = g.Sum(b => b.ValorPis),
                                                  Itens = g.Select(x => new ItemRelatorioBaseDto
                                                  {
                                                      CodigoInterno = x.CodigoInterno,
                                                      Descricao = x.Descricao,
                                                      Quantidade = x.Quantidade,
                                                      PrecoUnitario = x.PrecoUnitario,
                                                      TotalDesconto = x.TotalDesconto,
                                                      TotalLiquido = x.TotalLiquido,
                                                      ValorCofins = x.ValorCofins,
                                                      ValorPis = x.ValorPis,
                                                      Origem = x.Origem,
                                                      NumeroMovimentacao = x.NumeroMovimentacao,
                                                      Serie = x.Serie,
                                                      DataMovimentacao = x.DataMovimentacao
                                                  })
                                              });

            // Same grouping over the COFINS fields, filtered on the COFINS CST code on its own. An
            // item can therefore appear in the PIS list and not in this one, or the reverse.
            IEnumerable<ItemRelatorioPisCofinsDto> itensCofins = temp.Where(x => cstPisCofins == 0 || x.CodigoCofins.Equals(cstPisCofins))
                                               .GroupBy(g => new { Codigo = g.CodigoCofins, Descricao = g.DescricaoCofins, g.PercentualCofins })
                                              .Select(g => new ItemRelatorioPisCofinsDto
                                              {
                                                  Codigo = g.Key.Codigo,
                                                  Descricao = g.Key.Descricao,
                                                  Percentual = g.Key.PercentualCofins,
                                                  Total = g.Sum(b => b.TotalLiquido),
                                                  TotalBase = g.Sum(b => b.BaseCofins),
                                                  TotalPisCofins = g.Sum(b => b.ValorCofins),
                                                  Itens = g.Select(x => new ItemRelatorioBaseDto
                                                  {
                                                      CodigoInterno = x.CodigoInterno,
                                                      Descricao = x.Descricao,
                                                      Quantidade = x.Quantidade,
                                                      PrecoUnitario = x.PrecoUnitario,
                                                      TotalDesconto = x.TotalDesconto,
                                                      TotalLiquido = x.TotalLiquido,
                                                      ValorCofins = x.ValorCofins,
                                                      ValorPis = x.ValorPis,
                                                      Origem = x.Origem,
                                                      NumeroMovimentacao = x.NumeroMovimentacao,
                                                      Serie = x.Serie,
                                                      DataMovimentacao = x.DataMovimentacao
                                                  })
                                              });

            // Itens carries the full flattened list, not narrowed by cstPisCofins. The two grouped
            // sequences are deferred queries over temp and are evaluated again on each
            // enumeration.
            return new ResumoPisCofinsDto
            {
                ItensPis = itensPis,
                ItensCofins = itensCofins,
                Itens = temp
            };
        }
    }
}
