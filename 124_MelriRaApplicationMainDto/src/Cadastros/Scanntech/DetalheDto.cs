/*
 * Combines a condition, a benefit and three amounts. The nested objects start as new instances and
 * the amounts start at zero.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
    public class DetalheDto
    {
        public CondicaoDto Condicao { get; set; } = new CondicaoDto();
        public BeneficioDto Beneficio { get; set; } = new BeneficioDto();
        /// <summary>
        /// new decimal() is 0m, the same as the default value.
        /// </summary>
        public decimal Preco { get; set; } = new decimal();
        public decimal Desconto { get; set; } = new decimal();
        public decimal Paga { get; set; } = new decimal();
    }
}
