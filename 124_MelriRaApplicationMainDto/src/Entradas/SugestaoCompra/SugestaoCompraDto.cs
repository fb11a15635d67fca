/*
 * Holds one row of a purchase-suggestion report: product identifiers, current stock and balance,
 * sales in the period and per day, the suggested and ordered quantities, supplier, last purchase
 * date and per-grade quantities. Two computed properties turn the grades into printable text.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Entradas.SugestaoCompra
{
    public class SugestaoCompraDto 
    {
        public string ProdutoReferencia { get; set; }
        public string ProdutoEmpresaReferencia { get; set; }
        public string ProdutoDescricao { get; set; }
        public string CodigoBarras { get; set; }
        public string CodigoInterno { get; set; }
        public string UnidadeMedida { get; set; }
        public string Marca { get; set; }
        public decimal QuantidadeEstoqueAtual { get; set; }
        public decimal Saldo { get; set; }
        public decimal QuantidadeVendidaPeriodo { get; set; }
        public decimal VendaDiaria { get; set; }
        public decimal Sugestao { get; set; }
        public decimal QuantidadePedir { get; set; }
        public string Fornecedor { get; set; }
        public DateTime DataUltimaCompra { get; set; }
        public IEnumerable<SugestaoCompraGradeDto> Grades { get; set; } = new List<SugestaoCompraGradeDto>();
        /// <summary>
        /// Keeps only grades whose QuantidadePedir is above zero and formats each as description,
        /// colon and quantity with up to two decimals, joined by " | ". Grades P at 2.5 and M at 0
        /// give "P: 2.5". A null Grades gives an empty string.
        /// </summary>
        public string DescricaoVariacoes => Grades != null ? string.Join(" | ", Grades.Where(x => x.QuantidadePedir > 0).Select(x => $"{x.Descricao}: {x.QuantidadePedir:0.##}")) : string.Empty;
        /// <summary>
        /// When any grade text exists it goes on a new line under the description; otherwise only
        /// the description is returned, and a null description counts as empty.
        /// </summary>
        public string DescricaoImpresso => !string.IsNullOrEmpty(DescricaoVariacoes) ? $"{ProdutoDescricao ?? string.Empty}\n{DescricaoVariacoes}" : (ProdutoDescricao ?? string.Empty);
    }
}
