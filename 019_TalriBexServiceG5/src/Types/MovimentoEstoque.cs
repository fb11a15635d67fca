namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Whether a CFOP moves stock.
    /// </summary>
    public enum MovimentoEstoque
    {
        Sim
    }
}
