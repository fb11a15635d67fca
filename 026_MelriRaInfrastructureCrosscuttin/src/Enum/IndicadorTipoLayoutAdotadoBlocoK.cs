namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// IND_TP_LEIAUTE of record K010: 0 simplified, 1 complete, 2 restricted to stock balances.
    /// </summary>
    public enum IndicadorTipoLayoutAdotadoBlocoK
    {
        LeiauteSimplificado = 0,
        LeiauteCompleto = 1,
        LeiauteRestritoSaldosEstoque = 2,
        LayoutIgualArquivoSPEDFiscal = 3
    }
}
