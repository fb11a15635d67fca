/*
 * Wraps a single serial number string, empty until set.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemMovimentadoSerialDto
    {
        public string Serial { get; set; } = string.Empty;
    }

}
