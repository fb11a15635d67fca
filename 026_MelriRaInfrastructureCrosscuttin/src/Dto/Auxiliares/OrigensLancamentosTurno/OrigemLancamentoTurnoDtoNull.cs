namespace MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.OrigensLancamentosTurno
{
    /// <summary>
    /// No origin.
    /// </summary>
    public class OrigemLancamentoTurnoDtoNull : OrigemLancamentoTurnoDto
    {
    }
}
