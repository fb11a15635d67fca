/*
 * Builds the stock DTO sent with a purchase order line. For a product with grid (row/column) stock
 * and per-cell quantities, it returns a grid whose cell quantities add up to the requested total.
 * It does this by shifting any difference onto the largest cell. In every other case it returns
 * plain stock carrying only the total.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Infraestrutura.Services
{
    public static class EstoquePedidoCompra
    {
        /// <summary>
        /// quantidadesPorCelula is keyed by each grid cell's stock Id; quantidadeTotal is the
        /// amount the cells must add up to.
        /// </summary>
        public static EstoqueDto Montar(ProdutoServicoEmpresaDto produtoEmpresa,
            IDictionary<string, decimal> quantidadesPorCelula, decimal quantidadeTotal)
        {
            var estoque = produtoEmpresa.ProdutoEmpresa.Estoque;

            // Non-grid stock, or no per-cell quantities, falls back to a plain stock entry with
            // the total.
            if (!(estoque is EstoqueGradeDto estoqueGrade) || quantidadesPorCelula == null ||
                !quantidadesPorCelula.Any())
            {
                return new EstoqueDto {Id = estoque.Id, Quantidade = quantidadeTotal};
            }

            // Works on a copy so the caller's dictionary is not changed by the adjustment below.
            var quantidades = new Dictionary<string, decimal>(quantidadesPorCelula);

            DistribuirDiferenca(quantidades, quantidadeTotal);

            // Keeps only grid cells that have stock and a quantity in the dictionary; cells
            // without a quantity are left out of the result.
            var grades = estoqueGrade.Grades.ToListEmptyWhenNull()
                .Where(x => x.Estoque != null && quantidades.ContainsKey(x.Estoque.Id))
                .Select(x => new GradeDto
                {
                    CodigoBarras = x.CodigoBarras,
                    Linha = x.Linha,
                    Coluna = x.Coluna,
                    Estoque = new EstoqueDto {Id = x.Estoque.Id, Quantidade = quantidades[x.Estoque.Id]}
                })
                .ToList();

            // If no cell matched any key, the total is returned as plain stock.
            if (!grades.Any())
            {
                return new EstoqueDto {Id = estoque.Id, Quantidade = quantidadeTotal};
            }

            return new EstoqueGradeDto
            {
                Id = estoqueGrade.Id,
                Grades = grades,
                LinhasColunas = estoqueGrade.LinhasColunas
            };
        }

        /// <summary>
        /// Adds the gap between the target and the current sum to the largest entry. Example:
        /// {a:3,b:5} with target 10 gives a difference of 2, so b becomes 7. With target 2 the
        /// difference is -6, so b becomes -1. Among equal largest values, the first in the
        /// dictionary's enumeration order is chosen.
        /// </summary>
        private static void DistribuirDiferenca(IDictionary<string, decimal> quantidades, decimal quantidadeFinal)
        {
            var diferenca = quantidadeFinal - quantidades.Values.Sum();

            // The empty check also keeps First() below from throwing.
            if (diferenca == decimal.Zero || !quantidades.Any()) return;

            var primeiroMaior = quantidades.OrderByDescending(x => x.Value).First().Key;

            quantidades[primeiroMaior] = quantidades[primeiroMaior] + diferenca;
        }
    }
}
