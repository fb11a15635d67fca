/*
 * Pairs a decimal received volume with a long NumeroNota, with no checks.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel
{
    public class VolumeRecebidoDto
    {
        public long NumeroNota { get; set; }
        public decimal Volume { get; set; }
    }
}
