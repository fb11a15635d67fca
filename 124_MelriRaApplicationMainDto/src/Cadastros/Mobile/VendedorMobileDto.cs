/*
 * Carries one decimal, PercentualComissao, which defaults to 0.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class VendedorMobileDto
    {
        public decimal PercentualComissao { get; set; }

        public VendedorMobileDto() { }
    }
}
