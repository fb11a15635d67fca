namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The variant of a SPED fiscal file.
    /// </summary>
    public enum ModalidadeSpedFiscal
    {
        Farmacia = 0,
        _1 = 1,
        Regular = 2,
        SpedFiscalSemConvenio115 = 3,
        SemStNaEntrada = 4,
        ComStNaEntrada = 5,
        Prazo = 6,
        ValorDaOperacao = 7,
        Original = 8,
        SubstitutoTributario = 9,
        Material = 10,
        Comercio = 11
    }
}
