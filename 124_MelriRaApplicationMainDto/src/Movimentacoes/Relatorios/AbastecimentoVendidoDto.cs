/*
 * Plain data row holding a Tanque string, integer Bomba and Bico numbers and a decimal Volume,
 * each starting at empty or zero.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class AbastecimentoVendidoDto
    {
        public string Tanque { get; set; } = string.Empty;
        public int Bomba { get; set; } = 0;
        public int Bico { get; set; } = 0;
        public decimal Volume { get; set; } = 0;
    }
}
