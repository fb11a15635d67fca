/*
 * Plain data row pairing a Descricao with two decimal amounts, QuantidadeComposicao and
 * QuantidadeVendida, both starting at zero.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ComponenteVendidoDto
    {
        public string Descricao { get; set; } = string.Empty;
        public decimal QuantidadeComposicao { get; set; } = 0;
        public decimal QuantidadeVendida { get; set; } = 0;
    }
}
