namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Where a label takes its data from; passed on as its number. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum OrigemDadosEtiquetas
    {
    }
}
