/*
 * Plain data row for one movement of a product: the party, movement number, quantity and net
 * total, the ST, retained ST and effective ICMS bases, values and percentages, and the CFOP and
 * CST/CSOSN codes.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemMovimentacaoPorProdutoDto
    {
        public string Pessoa { get; set; } = string.Empty;
        /// <summary>
        /// Typed long, so movement numbers beyond the int range fit.
        /// </summary>
        public long NumeroMovimentacao { get; set; } = 0;
        public decimal Quantidade { get; set; } = 0;
        public decimal TotalLiquido { get; set; } = 0;
        public decimal ValorBaseCalculoSt { get; set; } = 0;
        public decimal ValorSt { get; set; } = 0;
        public decimal PercentualIcmsSt { get; set; } = 0;
        public decimal PercentualMva { get; set; } = 0;
        public int Cfop { get; set; } = 0;
        public int CstCsosn { get; set; } = 0;
        public decimal BaseCalculoStRetido { get; set; } = 0;
        public decimal ValorStRetido { get; set; } = 0;
        public decimal BaseCalculoIcmsEfetivo { get; set; } = 0;
        public decimal ValorIcmsEfetivo { get; set; } = 0;
        /// <summary>
        /// Percentages are plain decimals, and nothing here fixes whether twelve percent is stored
        /// as 12 or 0.12, so callers must agree on the scale.
        /// </summary>
        public decimal PercentualBaseCalculoIcmsEfetivo { get; set; } = 0;
        public decimal PercentualIcmsEfetivo { get; set; } = 0;
    }
}
