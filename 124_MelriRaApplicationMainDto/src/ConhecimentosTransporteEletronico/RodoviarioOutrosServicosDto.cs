/*
 * Carries road transport details for other services; every string property starts empty, so a
 * fresh instance holds no null text.
 */
namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class RodoviarioOutrosServicosDto
    {
        public string TermoAutorizacaoFretamento { get; set; } = string.Empty;

        public string NumeroRegistroEstadual { get; set; } = string.Empty;

        /// <summary>
        /// Starts as a ProprietarioVeiculoDtoNull instance rather than null; Fretamento below
        /// starts the same way with FretamentoDtoNull.
        /// </summary>
        public virtual ProprietarioVeiculoDto ProprietarioVeiculo { get; set; } = new ProprietarioVeiculoDtoNull();

        public virtual FretamentoDto Fretamento { get; set; } = new FretamentoDtoNull();

        public virtual string PlacaVeiculoCteOs { get; set; } = string.Empty;
    }
}
