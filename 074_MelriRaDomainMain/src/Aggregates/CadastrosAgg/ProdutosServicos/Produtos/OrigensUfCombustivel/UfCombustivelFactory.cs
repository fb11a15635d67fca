
/*
 * Fluent builder for UfCombustivel. Each Setar method stores one value and returns the same
 * factory for chaining, and Criar builds the entity from the stored values.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel
{
    public class UfCombustivelFactory : EntityBaseFactory<UfCombustivelFactory>
    {
        /// <summary>
        /// All three fields start at zero, so any value left unset reaches the entity as 0.
        /// </summary>
        private int _codigoUfOrigem;
        private int _indicadorImportacao;
        private decimal _percentualOrigemUf;

        public virtual UfCombustivelFactory SetarIndicadorImportacao(int indicadorImportacao)
        {
            _indicadorImportacao = indicadorImportacao;
            return this;
        }

        public virtual UfCombustivelFactory SetarCodigoUfOrigem(int codigoUfOrigem)
        {
            _codigoUfOrigem = codigoUfOrigem;
            return this;
        }

        public virtual UfCombustivelFactory SetarPercentualOrigemUf(decimal percentualOrigemUf)
        {
            _percentualOrigemUf = percentualOrigemUf;
            return this;
        }

        /// <summary>
        /// Arguments follow the constructor's order: indicator, state code, then percentage. This
        /// is not the order the fields are declared in, so keep them matched when editing.
        /// </summary>
        public virtual UfCombustivel Criar()
        {
            return new UfCombustivel(_indicadorImportacao, _codigoUfOrigem, _percentualOrigemUf);
        }
    }
}
