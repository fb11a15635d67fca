/*
 * Collects the four values of one returned item through chainable setters and turns them into an
 * ItemDevolvidoDav in Criar. The values stay in the factory between calls, so repeated Criar calls
 * build equal items until a setter changes one.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public class ItemDavDevolvidoFactory: FactoryEntityBase<ItemDavDevolvidoFactory>
    {
        private string _produtoServicoEmpresaReferencia;
        private string _produtoServicoDescricao;
        private string _movimentacaoReferencia;
        /// <summary>
        /// Left unset, this stays 0m and the reference fields stay null; nothing here rejects zero
        /// or negative quantities.
        /// </summary>
        private decimal _quantidadeDevolvida;

        public virtual ItemDavDevolvidoFactory SetarMovimentacaoReferencia(string movimentacaoReferencia)
        {
            _movimentacaoReferencia = movimentacaoReferencia;
            return this;
        }

        public virtual ItemDavDevolvidoFactory SetarProdutoServicoEmpresaReferencia(string produtoServicoEmpresaReferencia)
        {
            _produtoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            return this;
        }

        public virtual ItemDavDevolvidoFactory SetarProdutoServicoDescricao(string produtoServicoDescricao)
        {
            _produtoServicoDescricao = produtoServicoDescricao;
            return this;
        }
        
        public virtual ItemDavDevolvidoFactory SetarQuantidadeDevolvida(decimal quantidadeDevolvida)
        {
            _quantidadeDevolvida = quantidadeDevolvida;
            return this;
        }

        public virtual ItemDevolvidoDav Criar()
        {
            // Arguments follow the constructor's order, movement reference first, whatever order
            // the setters were called in.
            return new ItemDevolvidoDav(_movimentacaoReferencia, _produtoServicoEmpresaReferencia,
                _produtoServicoDescricao, _quantidadeDevolvida);
        }
    }
}
