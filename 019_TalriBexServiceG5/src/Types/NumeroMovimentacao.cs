namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Which numbering sequence a numbering record holds.
    /// </summary>
    public enum NumeroMovimentacao
    {
        NFe,
        NFCe,
        NumeroDocumentoAuxiliar
    }
}
