namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Whether a conversion factor multiplies or divides; the number goes on to TipoFator. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum OperadorFatorConversao
    {
    }
}
