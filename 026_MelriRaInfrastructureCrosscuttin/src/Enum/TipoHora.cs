namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Scheduled delivery time of a CT-e (tpHor): 0 none, 1 at the time, 2 until, 3 from, 4 within an interval.
    /// </summary>
    public enum TipoHora
    {
        SemHora = 0,
        NoHorario = 1,
        NoFim = 2,
        NoInicio = 3,
        NoIntervalo = 4,
        SemHorarioDefinido = SemHora
    }
}
