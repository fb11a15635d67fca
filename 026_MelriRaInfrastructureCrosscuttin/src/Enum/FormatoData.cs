namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Date layouts written by HelperDate.FormatarData; each name spells its pattern.
    /// </summary>
    public enum FormatoData
    {
        yyyy_MM_dd,
        DiaMesAno,
        DdMmAaaa,
        AaaaMmDd,
        ddmmaa,
        DiaMesAnoSemBarraAbreviado,
        MMdd,
        MmAaaa,
        Extenso,
        MesDiaAno,
        Ano,
        AaaaMm,
        /// <summary>
        /// The usual Brazilian date, dd/MM/yyyy, as DiaMesAno.
        /// </summary>
        Padrao
    }
}
