/*
 * Builds a daily PIS and COFINS summary for the logged-in user's company. It selects fiscal
 * document types by movement direction and keeps concluded, active movements in the date range,
 * optionally narrowed by nature of operation. It then flattens their non-cancelled fiscal items
 * into one projected sequence. That sequence is grouped twice, once per tax, by day, CST and rate,
 * and each list is sorted by date.
 */
using System;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.GenericPropertyExtensions;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.Mappers;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.Servicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.Conferencia;
using MelriRa.Domain.Main.Aggregates.PedidosAgg;
using MelriRa.Domain.Main.Aggregates.OrcamentosAgg;
using MelriRa.Domain.Main.Aggregates.OrdensServicoAgg;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas.Enums;
using MelriRa.Domain.Main.Aggregates.T2TiPdvAgg;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.Abstracts;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Factories.MovimentacoesParceiros;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        /// <summary>
        /// A cstPisCofins of 0 disables the CST filter, and a naturezaOperacao of 0 or less
        /// disables the nature filter. The company always comes from usuarioIdentity, never from a
        /// parameter.
        /// </summary>
        public ResumoPisCofinsDto ObterResumoPisCofinsDiario(CodigoDescricaoDto tipoMovimento, DateTime dataInicial,
            DateTime dataFinal, int codigoTipoFiltroData, int cstPisCofins, int naturezaOperacao, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            // Resolves which date of the movement the range applies to.
            var tipoFiltro = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            ISpecification<Movimentacao> specMovimento = null;
            // Saida keeps the six outgoing document types: fiscal coupons, manual and electronic
            // invoices, service invoices and consumer electronic invoices. Entrada keeps purchase
            // invoices and incoming electronic invoices.
            switch (tipoMovimento.Codigo)
            {
                case (int)TipoMovimentoFiscalFiltro.Saida:
                    specMovimento = MovimentacaoSpecification.PorTipo<CupomFiscal>()
                        .OrPorTipo<CupomFiscalEletronico>()
                        .OrPorTipo<NotaFiscalManual>()
                        .OrPorTipo<NotaFiscalEletronicaSaida>()
                        .OrPorTipo<NotaFiscalServico>()
                        .OrPorTipo<NotaFiscalConsumidorEletronica>();
                    break;

                case (int)TipoMovimentoFiscalFiltro.Entrada:
                    specMovimento = MovimentacaoSpecification.PorTipo<NotaFiscalCompra>()
                        .OrPorTipo<NotaFiscalEletronicaEntrada>();
                    break;
            }
            
            // The filters nest from the inside out: active for the company, then concluded, then
            // within the range using tipoFiltro. The result is finally ANDed with the
            // document-type filter.
            ISpecification<Movimentacao> spec = MovimentacaoSpecification
                .PorData(MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), tipoFiltro, dataInicial, dataFinal)
                .And(specMovimento);

            // This narrows only when a positive code is given.
            if (naturezaOperacao > 0)
            {
                spec = MovimentacaoSpecification.PorNaturezaOperacao(spec, naturezaOperacao);
            }

            // Only items that implement IItemDocumentoFiscal and are not cancelled count. The
            // query is deferred, so it runs again each time one of the two groupings below is
            // enumerated.
            var movimentacoes = _movimentacaoRepositoryRead.Find(spec).SelectMany(m => m.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado));

            // If a tax part lacks the rate, base or value interface, To yields null and the field
            // becomes 0. For example, an exempt PIS with no rate adds 0 to every total.
            // Sale-nature movements date each item by its own date with the time removed. Other
            // movements use the movement's emission date and time unchanged.
            var allItens = movimentacoes.Select(item => new
            {
                CodigoPis = item.PIS.CstPISCOFINS.Codigo,
                DescricaoPis = item.PIS.CstPISCOFINS.Descricao,
                PercentualPis = item.PIS.To<IAliquota>()?.Percentual ?? 0,
                BasePis = item.PIS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0,
                ValorPis = item.PIS.To<IValor>()?.Valor ?? 0,
                CodigoCofins = item.COFINS.CstPISCOFINS.Codigo,
                DescricaoCofins = item.COFINS.CstPISCOFINS.Descricao,
                PercentualCofins = item.COFINS.To<IAliquota>()?.Percentual ?? 0,
                BaseCofins = item.COFINS.To<IValorBaseCalculo>()?.ValorBaseCalculo ?? 0,
                ValorCofins = item.COFINS.To<IValor>()?.Valor ?? 0,
                DataHoraItem = (item.ObterMovimentacao().IsNaturezaVenda() ? item.DataHora.Date : item.ObterMovimentacao().DataHoraEmissao),
                CodigoProduto = item.ProdutoServico.CodigoInterno,
                DescricaoProduto = item.ProdutoServico.Descricao,
                Quantidade = item.Quantidade,
                PrecoUnitario = item.PrecoUnitario,
                Desconto = item.TotalDesconto,
                Total = item.Total
            });

            // The CST filter looks only at the PIS code, so an item can fall in the PIS list and
            // not in the COFINS list. For example, two items on the same day with CST 1 and rate
            // 1.65, with bases 100 and 50, form one row with TotalBase 150. Total sums the item
            // totals, and TotalPisCofins sums their PIS values.
            var itensPis = allItens.Where(x => cstPisCofins == 0 || x.CodigoPis.Equals(cstPisCofins)).GroupBy(g => new
                {
                    g.DataHoraItem,
                    g.CodigoPis,
                    g.DescricaoPis,
                    g.PercentualPis
                },
                (a, lista) => new ItemRelatorioPisCofinsDto
                {
                    Codigo = a.CodigoPis,
                    Descricao = a.DescricaoPis,
                    Percentual = a.PercentualPis,
                    TotalBase = lista.Sum(b => b.BasePis),
                    Total = lista.Sum(b => b.Total),
                    TotalPisCofins = lista.Sum(b => b.ValorPis),
                    Data = a.DataHoraItem
                });

            // This mirrors the PIS grouping, but it filters, keys and sums on the COFINS fields
            // only.
            var itensCofins = allItens.Where(x => cstPisCofins == 0 || x.CodigoCofins.Equals(cstPisCofins)).GroupBy(g => new
                {
                    g.DataHoraItem,
                    g.CodigoCofins,
                    g.DescricaoCofins,
                    g.PercentualCofins
                },
                (a, lista) => new ItemRelatorioPisCofinsDto
                {
                    Codigo = a.CodigoCofins,
                    Descricao = a.DescricaoCofins,
                    Percentual = a.PercentualCofins,
                    Total = lista.Sum(b => b.Total),
                    TotalBase = lista.Sum(b => b.BaseCofins),
                    TotalPisCofins = lista.Sum(b => b.ValorCofins),
                    Data = a.DataHoraItem
                });

            // Each list is sorted by the group date. Rows sharing a date keep the order in which
            // their groups first appeared.
            return new ResumoPisCofinsDto
            {
                ItensPis = itensPis.OrderBy(x => x.Data),
                ItensCofins = itensCofins.OrderBy(x => x.Data)
            };
        }
    }
}
