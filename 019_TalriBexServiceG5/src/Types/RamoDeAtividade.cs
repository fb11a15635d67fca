namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Line of business of the issuer. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum RamoDeAtividade
    {
    }
}
