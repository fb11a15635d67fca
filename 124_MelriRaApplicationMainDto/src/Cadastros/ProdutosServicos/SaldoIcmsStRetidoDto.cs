/*
 * Holds one record of purchase quantity, ST and ICMS values and a remaining balance for a product
 * reference and a movement date. String fields start empty and DataMovimentacao starts at
 * DateTime.MinValue, so a new instance has no null strings.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class SaldoIcmsStRetidoDto : EntityBaseDto
    {
        public string ProdutoEmpresaReferencia { get; set; } = string.Empty;
        public DateTime DataMovimentacao { get; set; } = DateTime.MinValue;
        public decimal QuantidadeCompra { get; set; }
        public decimal ValorStCompra { get; set; }
        public decimal BaseCalculoStCompra { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal SaldoRestante { get; set; }
        public string Usuario { get; set; } = string.Empty;
    }
}
