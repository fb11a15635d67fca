/*
 * Links one price to a price table and a company through reference strings and carries a
 * commission percentage, with no validation.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class TabelaPrecoItemMobileDto
    {
        public decimal Preco { get; set; }
        public string PrecoReferencia { get; set; } = string.Empty;
        public string TabelaPrecoReferencia { get; set; } = string.Empty;
        public string EmpresaReferencia { get; set; } = string.Empty;
        public decimal PercentualComissao { get; set; }
    }
}
