/*
 * Fluent builder: SetarCodigo stores a code and returns the factory for chaining, and each Criar
 * call builds a new Frentista from the last code set.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class FrentistaFactory
    {
        #region Variáveis

        private string _codigo;

        #endregion

        #region Metodos Públicos

        public virtual FrentistaFactory SetarCodigo(string codigo)
        {
            _codigo = codigo;

            return this;
        }

        public virtual Frentista Criar()
        {
            return new Frentista(_codigo);
        }

        #endregion
    }
}
