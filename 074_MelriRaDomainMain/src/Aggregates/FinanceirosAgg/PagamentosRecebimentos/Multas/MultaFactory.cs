/*
 * Fluent builder for Multa: each Setar method stores one value and returns the same factory so
 * calls chain, and Criar passes the stored values to a new Multa, with unset values left at zero.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas
{
    public class MultaFactory
    {
        private decimal _percentual;
        private int _diasCarencia;

        #region Métodos
        public virtual MultaFactory SetarPercentual(decimal percentual)
        {
            this._percentual = percentual;
            return this;
        }

        public virtual MultaFactory SetarDiasCarencia(int diasCarencia)
        {
            this._diasCarencia = diasCarencia;
            return this;
        }

        public virtual Multa Criar()
        {
            return new Multa(this._percentual, this._diasCarencia);
        }
        #endregion
    }
}
