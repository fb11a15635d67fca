/*
 * Builder that keeps one AlteracaoPreco, set through the chainable SetarAlteracaoPreco, and passes
 * it to each Alteracao<T> that Criar builds.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class AlteracaoFactory
    {
        private AlteracaoPreco _alteracaoPreco;

        public virtual AlteracaoFactory SetarAlteracaoPreco(AlteracaoPreco alteracaoPreco)
        {
            _alteracaoPreco = alteracaoPreco;
            return this;
        }

        /// <summary>
        /// Without a prior SetarAlteracaoPreco the result holds a null AlteracaoPreco; repeated
        /// calls all reuse the same stored value.
        /// </summary>
        public virtual IAlteracao Criar<T>() where T : IPrecoBase
        {
            return new Alteracao<T>(_alteracaoPreco);
        }
    }
}
