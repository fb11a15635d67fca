/*
 * Produces a per-product PIS/COFINS tally for the user's company. The movement code picks which
 * document types count. Movements are loaded by company, concluded situation and date range. Their
 * non-cancelled fiscal items can be narrowed by fiscal operation and by the CST codes of a federal
 * taxation record. Each item becomes one DTO row, and rows from all movements are then grouped and
 * summed per product.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {

        public IEnumerable<ItemRelatorioApuracaoPisCofinsBaseDto> ObterItensApuracaoPisCofins(CodigoDescricaoDto tipoMovimento, DateTime dataInicial, DateTime dataFinal, int codigoTipoFiltroData, string operacaoFiscalReferencia, string tributacaoFederalReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The code is resolved once here and is used below by the date filter.
            var tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltroData);

            ISpecification<Movimentacao> movimentacaoSpecification = null;

            // Code 1 selects the output document types and code 2 the entry types. Any other code
            // leaves movimentacaoSpecification null when it is combined into the query below.
            switch (tipoMovimento.Codigo)
            {
                case 1:
                    movimentacaoSpecification = (MovimentacaoSpecification.PorTipo<CupomFiscal>()
                        .OrPorTipo<CupomFiscalEletronico>().OrPorTipo<NotaFiscalManual>().OrPorTipo<NotaFiscalEletronicaSaida>()
                        .OrPorTipo<NotaFiscalServico>().OrPorTipo<NotaFiscalConsumidorEletronica>());
                    break;

                case 2:
                    movimentacaoSpecification = (MovimentacaoSpecification.PorTipo<NotaFiscalCompra>()
                        .OrPorTipo<NotaFiscalEletronicaEntrada>());
                    break;
            }

            var specification = EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                .PorSituacaoConcluido()
                .PorData(tipoFiltroData, dataInicial, dataFinal)
                .And(movimentacaoSpecification);

            var movimentacoes = _movimentacaoRepositoryRead.Find(specification);

            var results = new List<ItemRelatorioApuracaoPisCofinsBaseDto>();

            foreach (var movimentacao in movimentacoes)
            {
                var itens = movimentacao.Itens.OfType<IItemDocumentoFiscal>().Where(i => !i.Cancelado);

                // The reference is parsed inside the lambda, so it is parsed again for each item
                // compared.
                if (!String.IsNullOrEmpty(operacaoFiscalReferencia))
                    itens = itens.Where(x => x.OperacaoFiscal.Id.Equals(HelperObjectId.TryParseReferencia(operacaoFiscalReferencia)));

                if (!String.IsNullOrEmpty(tributacaoFederalReferencia))
                {
                    // This lookup sits inside the movement loop, so it runs once per movement
                    // whenever a taxation reference is given.
                    var tributacaoFederal = _tributacaoFederalRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(tributacaoFederalReferencia));

                    // Code 1 compares against the output CSTs. Every other code, including 2,
                    // compares against the entry CSTs. An item is kept only when both its PIS and
                    // COFINS CST codes match.
                    switch (tipoMovimento.Codigo)
                    {
                        case 1:
                            itens = itens.Where(x => x.PIS.CstPISCOFINS.Codigo.Equals(tributacaoFederal.TributacaoPisCofins.PISSaida.CstPISCOFINS.Codigo)
                                && x.COFINS.CstPISCOFINS.Codigo.Equals(tributacaoFederal.TributacaoPisCofins.COFINSSaida.CstPISCOFINS.Codigo));
                            break;

                        default:
                            itens = itens.Where(x => x.PIS.CstPISCOFINS.Codigo.Equals(tributacaoFederal.TributacaoPisCofins.PISEntrada.CstPISCOFINS.Codigo)
                                && x.COFINS.CstPISCOFINS.Codigo.Equals(tributacaoFederal.TributacaoPisCofins.COFINSEntrada.CstPISCOFINS.Codigo));
                            break;
                    }
                }

                foreach (var item in itens)
                {
                    // NcmNbs is null when the item does not implement
                    // IItemDocumentoAuxiliarProduto. PIS or COFINS becomes zero when that tax does
                    // not expose IValor.
                    results.Add(new ItemRelatorioApuracaoPisCofinsBaseDto
                    {
                        CodigoInterno = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        NcmNbs = item.To<IItemDocumentoAuxiliarProduto>()?.NCMNBS.Codigo.ToStringEmptyWhenNull(),
                        Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        ValorCofins = item.COFINS.To<IValor>()?.Valor ?? decimal.Zero,
                        ValorPis = item.PIS.To<IValor>()?.Valor ?? decimal.Zero,
                        TotalBruto = item.TotalBruto,
                        TotalLiquido = item.Total
                    });
                }
            }

            // Rows with equal code, description and NCM/NBS merge into one row. For example, two
            // rows for the same product with TotalBruto 10 and 15 give a single row of 25. A null
            // NcmNbs and an empty one form separate groups. The grouping is deferred and runs over
            // the already filled list each time the result is enumerated.
            return
                results.GroupBy(g => new { g.CodigoInterno, g.Descricao, g.NcmNbs }, (a, lista) =>
                    new ItemRelatorioApuracaoPisCofinsBaseDto
                    {
                        CodigoInterno = a.CodigoInterno,
                        Descricao = a.Descricao,
                        NcmNbs = a.NcmNbs,
                        TotalBruto = lista.Sum(x => x.TotalBruto),
                        TotalLiquido = lista.Sum(x => x.TotalLiquido),
                        ValorPis = lista.Sum(x => x.ValorPis),
                        ValorCofins = lista.Sum(x => x.ValorCofins)
                    });
        }
    }
}
