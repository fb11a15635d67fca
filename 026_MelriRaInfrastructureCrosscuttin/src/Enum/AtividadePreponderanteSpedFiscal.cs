namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// IND_ATIV of record 0000: 0 industrial or equal to industrial, 1 others.
    /// </summary>
    public enum AtividadePreponderanteSpedFiscal
    {
        IndustrialOuEquiparadoAIndustria = 0,
        Outros = 1
    }
}
