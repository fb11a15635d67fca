namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Nature of the freight of a CT-e movement. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum NaturezaDoFrete
    {
    }
}
