/*
 * Pairs a product reference with its unit cost price for raw-material rows.
 */
namespace MelriRa.Application.Main.Dto.Industrias.FichasTecnicas
{
    public class MateriaPrimaCustoDto
    {
        public string ProdutoReferencia { get; set; } = string.Empty;
        public decimal PrecoCusto { get; set; }
    }
}
