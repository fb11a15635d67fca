namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// One item of a micro terminal order: the product and the quantity typed or weighed.
    /// </summary>
    public class ProdutoMicroTerminalQuantidade
    {
        public ProdutoMicroTerminalQuantidade(ProdutoMicroTerminal produto, decimal quantidade)
        {
            Produto = produto;
            Quantidade = quantidade;
        }

        public ProdutoMicroTerminal Produto { get; }
        public decimal Quantidade { get; }
    }
}
