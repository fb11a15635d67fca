namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Whether a CST applies to entries or to exits. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum MovimentoCst
    {
    }
}
