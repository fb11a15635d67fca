/*
 * Builds an IJuro through chained setters that each store a value and return the same factory;
 * Criar then picks the interest kind from the stored type.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros
{
    public class JuroFactory
    {
        private decimal _percentual;
        private int _diasCarencia;
        private int _tipo;

        public virtual JuroFactory SetarPercentual(decimal percentual)
        {
            _percentual = percentual;
            return this;
        }

        public virtual JuroFactory SetarDiasCarencia(int diasCarencia)
        {
            _diasCarencia = diasCarencia;
            return this;
        }

        public virtual JuroFactory SetarTipo(int tipo)
        {
            _tipo = tipo;
            return this;
        }

        public virtual IJuro Criar()
        {
            IJuro juro = null;

            // Only type 1 yields simple interest. Any other value, including the default 0 when
            // SetarTipo is never called, yields compound interest.
            if (_tipo == 1)
                juro = new JuroSimples(_percentual, _diasCarencia);
            else
                juro = new JuroComposto(_percentual, _diasCarencia);

            return juro;
        }
    }
}
