/*
 * Fluent builder for ProdutosConsumidosQuarto. Each Setar method stores one value in a field and
 * returns this same instance, so calls can be chained in any order before Criar. Any field never
 * set reaches the product as null or 0.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    public class ProdutosConsumidosQuartoFactory : FactoryEntityBase<ProdutosConsumidosQuartoFactory>
    {
        private string _produtoReferencia;
        private decimal _quantidadeConsumida;
        private string _produtoDescricao;

        public virtual ProdutosConsumidosQuartoFactory SetarProdutoDescricao(string produtoDescricao)
        {
            _produtoDescricao = produtoDescricao;
            return this;
        }

        public virtual ProdutosConsumidosQuartoFactory SetarProdutoReferencia(string produtoReferencia)
        {
            _produtoReferencia = produtoReferencia;
            return this;
        }

        public virtual ProdutosConsumidosQuartoFactory SetarQuantidadeConsumida(decimal quantidadeConsumida)
        {
            _quantidadeConsumida = quantidadeConsumida;
            return this;
        }

        /// <summary>
        /// Builds a new product from the current field values on each call, so repeated calls give
        /// separate objects with equal values. PrecoUnitario is never passed, so it stays 0.
        /// </summary>
        public virtual ProdutosConsumidosQuarto Criar()
        {
            return new ProdutosConsumidosQuarto(_produtoReferencia, _quantidadeConsumida, _produtoDescricao);
        }
    }
}
