/*
 * Plain data row of registered, billed and calibration volumes for one supply status, with a flag
 * for an all-zero row.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class ItemVolumeRegistradoFaturadoDto
    {
        public string StatusDoAbastecimento { get; set; } = string.Empty;
        public decimal VolumeRegistrado { get; set; } = 0;
        public decimal VolumeFaturado { get; set; } = 0;
        public decimal VolumeAfericao { get; set; } = 0;
        /// <summary>
        /// True only when all three volumes are exactly zero; a single nonzero one, such as a
        /// VolumeAfericao of 0.5, makes it false.
        /// </summary>
        public bool ValoresZerados => VolumeRegistrado == 0 && VolumeFaturado == 0 && VolumeAfericao == 0;
    }
}
