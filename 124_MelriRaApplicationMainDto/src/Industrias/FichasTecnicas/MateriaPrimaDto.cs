/*
 * Describes one raw material in a technical sheet. It holds unit, type, quantity, loss percentage
 * and stock shortfall figures, and inherits reference and cost price. Its total is derived from
 * cost and quantity.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Industrias.FichasTecnicas
{
    public class MateriaPrimaDto : MateriaPrimaCustoDto
    {
        public string Descricao { get; set; } = string.Empty;
        public string Observacao { get; set; } = string.Empty;
        public string UnidadeMedida { get; set; } = string.Empty;
        public TipoProdutoServico Tipo { get; set; } = TipoProdutoServico.Produto;
        public decimal Quantidade { get; set; }
        public decimal PercentualPerda { get; set; }
        /// <summary>
        /// Unit cost times quantity, rounded to 4 decimals by the helper. For example, 1.25 × 3
        /// gives 3.75.
        /// </summary>
        public decimal Total => HelperDecimal.Arredondar(PrecoCusto * Quantidade, 4);
        public decimal QuantidadeFalta { get; set; }
        public decimal QuantidadeDisponivel { get; set; }
        public decimal QuantidadeNecessaria { get; set; }
        public bool MostrarQuantidadeEmHora { get; set; }
    }
}
