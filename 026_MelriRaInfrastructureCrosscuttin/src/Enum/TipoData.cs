namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Scheduled delivery date of a CT-e (tpPer): 0 none, 1 to 3 a single date, 4 a period.
    /// </summary>
    public enum TipoData
    {
        SemData = 0,
        Entrega = 1,
        Coleta = 2,
        ProgramadaOrcamento = 3,
        NoPeriodo = 4
    }
}
