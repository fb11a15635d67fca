namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The purpose of a SPED fiscal file (COD_FIN): original or substitute.
    /// </summary>
    public enum FinalidadeSpedFiscal
    {
        Original = 0,
        Substituto = 1
    }
}
