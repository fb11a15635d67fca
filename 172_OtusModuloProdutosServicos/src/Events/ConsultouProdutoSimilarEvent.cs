/*
 * Event that carries one ProdutoVinculado, which is supplied once through the constructor.
 */
using Otus.Modulo.ProdutosServicos.ViewModels;

namespace Otus.Modulo.ProdutosServicos.Events
{
    public class ConsultouProdutoSimilarEvent
    {
        public ConsultouProdutoSimilarEvent(ProdutoVinculado produtoVinculado)
        {
            ProdutoVinculado = produtoVinculado;
        }

        /// <summary>
        /// The setter is protected, so only derived classes can replace the value.
        /// </summary>
        public ProdutoVinculado ProdutoVinculado { get; protected set; }
    }
}
