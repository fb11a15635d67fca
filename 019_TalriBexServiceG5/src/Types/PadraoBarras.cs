namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Barcode standard of a label field; the number goes on to the label model by GetNameEnum. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum PadraoBarras
    {
    }
}
