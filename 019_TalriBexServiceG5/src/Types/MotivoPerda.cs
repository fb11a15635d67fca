namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Reason for a loss of controlled medicine. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum MotivoPerda
    {
    }
}
