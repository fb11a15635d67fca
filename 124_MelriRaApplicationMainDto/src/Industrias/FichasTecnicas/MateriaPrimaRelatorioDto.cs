/*
 * Report row linking a produced product's internal code and description to a quantity.
 */
namespace MelriRa.Application.Main.Dto.Industrias.FichasTecnicas
{
    public class MateriaPrimaRelatorioDto
    {
        public string CodigoInternoProdutoProduzido { get; set; } = string.Empty;
        public string DescricaoProdutoProduzido { get; set; } = string.Empty;
        public decimal Quantidade { get; set; }
    }
}
