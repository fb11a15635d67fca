namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    /// <summary>
    /// Records one consumed product line with its reference, description and decimal quantity. The
    /// constructor does not set PrecoUnitario, so it stays 0 until it is assigned separately.
    /// </summary>
    public class ProdutosConsumidosQuarto
    {
        public ProdutosConsumidosQuarto()
        {
        }

        public ProdutosConsumidosQuarto(string produtoReferencia, decimal quantidadeConsumida, string produtoDescricao)
        {
            ProdutoReferencia = produtoReferencia;
            QuantidadeConsumida = quantidadeConsumida;
            ProdutoDescricao = produtoDescricao;
        }

        public virtual string ProdutoReferencia { get; set; }
        public virtual string ProdutoDescricao { get; set; }
        public virtual decimal QuantidadeConsumida { get; set; }
        public virtual decimal PrecoUnitario { get; set; }
    }
}
