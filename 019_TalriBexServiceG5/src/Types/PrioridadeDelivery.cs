namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Priority of a delivery. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum PrioridadeDelivery
    {
    }
}
