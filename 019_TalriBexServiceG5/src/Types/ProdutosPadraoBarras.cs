namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Barcode standard of a product. The source database gives the value as a number, which
    /// passes on as it is.
    /// </summary>
    public enum ProdutosPadraoBarras
    {
    }
}
