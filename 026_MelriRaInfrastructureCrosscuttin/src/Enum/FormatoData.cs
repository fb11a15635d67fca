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
        Padrao,
        /// <summary>
        /// Other names the callers give dd/MM/yyyy.
        /// </summary>
        Data = DiaMesAno,
        Normal = DiaMesAno,
        DataCompletaSemTempo = DiaMesAno,
        DataCurtaDDMMYYYY = DiaMesAno,
        /// <summary>
        /// yyyy/MM/dd.
        /// </summary>
        AnoMesDia = Padrao + 1,
        /// <summary>
        /// dd/MM/yyyy HH:mm:ss.
        /// </summary>
        DataHora,
        DataHoraCompleta = DataHora,
        /// <summary>
        /// dd/MM/yyyy HH:mm.
        /// </summary>
        DataHoraMinuto,
        /// <summary>
        /// yyMMdd, the two-digit year first.
        /// </summary>
        AaMmDd,
        /// <summary>
        /// dd/MM/yy, DiaMesAno with a two-digit year.
        /// </summary>
        DiaMesAnoAbreviado,
        /// <summary>
        /// The instant in UTC as ISO 8601 writes it: yyyy-MM-ddTHH:mm:ssZ.
        /// </summary>
        Iso8601Utc
    }
}
