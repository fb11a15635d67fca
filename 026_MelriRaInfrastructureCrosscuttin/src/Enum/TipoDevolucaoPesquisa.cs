namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of return a search lists.
    /// </summary>
    public enum TipoDevolucaoPesquisa
    {
        Fornecedor = 0,
        Cliente = 1,
        Todos = 2
    }
}
