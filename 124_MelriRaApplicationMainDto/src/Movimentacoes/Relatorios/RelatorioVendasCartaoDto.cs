/*
 * Holds one card sale line for a report: type, network, decimal amount and authorization text.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class RelatorioVendasCartaoDto
    {

        public string Tipo { get; set; } = string.Empty;
        public string Rede { get; set; } = string.Empty;
        public decimal Valor { get; set; }
        public string Autorizacao { get; set; } = string.Empty;
    }

}
