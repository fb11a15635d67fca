/*
 * Holds one item line of a simplified promotion report: product codes and description, unit price,
 * quantity, total, discount and promotion id.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech
{
    /// <summary>
    /// NullGuard makes these properties reject null, so every string starts as empty text rather
    /// than null.
    /// </summary>
    [NullGuard(ValidationFlags.Properties)]
    public class ItemPromocaoScanntechSimplificadoRelatorioDto
    {
        public decimal Total { get; set; }
        public decimal PrecoUnitario { get; set; }
        public string CodigoInterno { get; set; } = string.Empty;
        public string CodigoBarras { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public decimal Quantidade { get; set; }
        public decimal Desconto { get; set; }
        public string IdPromocao { get; set; } = string.Empty;
    }
}
