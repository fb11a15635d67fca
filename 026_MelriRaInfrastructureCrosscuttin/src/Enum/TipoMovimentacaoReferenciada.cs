namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Kind of document an invoice refers to; any other kind is a paper invoice.
    /// </summary>
    public enum TipoMovimentacaoReferenciada
    {
        CETA = 1,
        NFP = 2,
        ECF = 3
    }
}
