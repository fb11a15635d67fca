/*
 * Describes one returned item: the movement it came from, the product or service reference and
 * description, and the quantity returned. It can be built through the public constructor, or by
 * starting from the empty instance of Criar and chaining the Com methods. Each Com method writes
 * its value on the receiver and then hands back a new copy made by Build.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public class ItemDevolvidoDav
    {
        public virtual string MovimentacaoReferencia { get; protected set; }
        public virtual string ProdutoServicoEmpresaReferencia { get; protected set; }
        public virtual string ProdutoServicoDescricao { get; protected set; }
        public virtual decimal QuantidadeDevolvida { get; protected set; }

        /// <summary>
        /// Reached only through Criar; all strings start null and the quantity starts at 0m.
        /// </summary>
        private ItemDevolvidoDav()
        {
            
        }

        public ItemDevolvidoDav(string movimentacaoReferencia, string produtoServicoEmpresaReferencia, string produtoServicoDescricao, decimal quantidadeDevolvida)
        {
            this.MovimentacaoReferencia = movimentacaoReferencia;
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            this.ProdutoServicoDescricao = produtoServicoDescricao;
            this.QuantidadeDevolvida = quantidadeDevolvida;
        }

        /// <summary>
        /// Copies all four properties into a new object through the public constructor. The
        /// receiver is still changed by the Com call, so Criar().ComQuantidadeDevolvida(2.5m)
        /// leaves 2.5 on both the empty start and the returned copy.
        /// </summary>
        protected virtual ItemDevolvidoDav Build()
        {
            return new ItemDevolvidoDav(
                this.MovimentacaoReferencia,
                this.ProdutoServicoEmpresaReferencia,
                this.ProdutoServicoDescricao,
                this.QuantidadeDevolvida
            );
        }

        public static ItemDevolvidoDav Criar()
        {
            return new ItemDevolvidoDav();
        }
        
        public virtual ItemDevolvidoDav ComMovimentacaoReferencia(string movimentacaoReferencia)
        {
            this.MovimentacaoReferencia = movimentacaoReferencia;
            return this.Build();
        }
        
        public virtual ItemDevolvidoDav ComProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            return this.Build();
        }
        
        public virtual ItemDevolvidoDav ComProdutoServicoDescricao(string produtoServicoDescricao)
        {
            this.ProdutoServicoDescricao = produtoServicoDescricao;
            return this.Build();
        }
        
        public virtual ItemDevolvidoDav ComQuantidadeDevolvida(decimal quantidadeDevolvida)
        {
            this.QuantidadeDevolvida = quantidadeDevolvida;
            return this.Build();
        }
    }
}
