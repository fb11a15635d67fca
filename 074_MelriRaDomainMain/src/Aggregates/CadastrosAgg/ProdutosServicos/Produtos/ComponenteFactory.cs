/*
 * Collects component data through chained setters, each of which returns the factory itself, and
 * Criar then picks the concrete component type. A positive percentage yields a
 * ComponentePercentual and ignores the quantity; otherwise a Componente is built from the
 * quantity.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class ComponenteFactory
    {
        private string _produtoDescricao;
        private ObjectId _produtoReferencia;
        private decimal _quantidade;
        private decimal _percentual;
        private bool _opcional;

        public virtual ComponenteFactory SetarProdutoReferencia(string produtoReferencia)
        {
            // An unparsable string leaves the default ObjectId instead of failing here.
            ObjectId.TryParse(produtoReferencia, out _produtoReferencia);
            return this;
        }

        public virtual ComponenteFactory SetarProdutoDescricao(string produtoDescricao)
        {
            _produtoDescricao = produtoDescricao;
            return this;
        }

        public virtual ComponenteFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }

        public virtual ComponenteFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public virtual ComponenteFactory SetarOpcional(bool opcional)
        {
            _opcional = opcional;
            return this;
        }

        public virtual ComponenteBase Criar()
        {
            // Zero or negative percentages fall through to Componente, so SetarPercentual(0)
            // behaves the same as never setting it.
            if (_percentual > decimal.Zero)
                return new ComponentePercentual(_percentual, _produtoDescricao, _produtoReferencia, _opcional);
            return new Componente(_quantidade, _produtoDescricao, _produtoReferencia, _opcional);
        }
    }
}
