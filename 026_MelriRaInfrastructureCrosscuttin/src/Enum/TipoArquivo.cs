namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Layout of a bank's remittance and return files: FEBRABAN CNAB 240, CNAB 400, or none.
    /// </summary>
    public enum TipoArquivo
    {
        Outro = 0,
        CNAB240 = 1,
        CNAB400 = 2
    }
}
