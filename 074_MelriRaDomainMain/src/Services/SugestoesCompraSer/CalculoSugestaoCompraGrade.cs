/*
 * Works out how many units of each cell of a grid stock to reorder. It keeps only the grid items
 * of the stock, totals each cell's sales over the period and turns that total into daily sales. It
 * then projects the stock needed to cover the reorder interval plus the freight days. The
 * product's safety stock is split evenly across the cells, and the result is one suggestion object
 * per cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.SugestoesCompraSer
{
    public static class CalculoSugestaoCompraGrade
    {
        public static IReadOnlyCollection<SugestaoCompraCelula> Calcular(EstoqueGrade estoque,
            IEnumerable<IItemEstoque> celulasVendidas,
            int diasVenda, int frequenciaSugestao, int diasFrete, decimal estoqueSegurancaProduto)
        {
            // A null stock, or a stock with no grid items, leaves this list empty, and the method
            // then returns an empty result.
            List<IItemEstoqueGrade> celulas = estoque == null
                ? new List<IItemEstoqueGrade>()
                : estoque.Lista.ToListEmptyWhenNull().OfType<IItemEstoqueGrade>().ToList();
            
            if (!celulas.Any())
            {
                return new List<SugestaoCompraCelula>();
            }


            List<IItemEstoque> vendidas = celulasVendidas.ToListEmptyWhenNull();

            // The list is known to be non-empty here, so the count is never zero; a safety stock
            // of 4 spread over 2 cells gives 2 per cell.
            var segurancaCelula = estoqueSegurancaProduto / celulas.Count;

            return celulas.Select(celula =>
            {
                // Every sold entry with the cell's Id is summed, so several entries for one cell
                // add up.
                var somaVendas = vendidas.Where(x => x.Id == celula.Id).Sum(x => x.Quantidade);

                var vendaDiaria = decimal.Zero;
                // A period of zero or negative days leaves daily sales at zero, so nothing is
                // suggested from sales.
                if (diasVenda > 0)
                {
                    vendaDiaria = somaVendas / ((decimal) diasVenda);
                }

                var estoqueNecessario = (vendaDiaria) * ((decimal) (frequenciaSugestao + diasFrete));
                var sugestao = Math.Ceiling(estoqueNecessario);
                // For example, 15 sold over 30 days gives 0.5 a day, and 7+3 days needs 5; with
                // stock 3 and per-cell safety 2, the order is ceil(5-(3-2)) = 4, and a negative
                // result is clamped to zero.
                var quantidadePedir = Math.Ceiling(sugestao - (celula.Quantidade - segurancaCelula));
                return new SugestaoCompraCelula
                (celula,
                    somaVendas,
                    vendaDiaria,
                    sugestao,
                    (quantidadePedir > decimal.Zero ? quantidadePedir : decimal.Zero));
            }).ToList();
        }
    }
}
