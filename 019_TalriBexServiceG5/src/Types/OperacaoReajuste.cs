namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Adjustment of a price table or instalment; the number goes on to TipoOperacao. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum OperacaoReajuste
    {
    }
}
