/*
 * Fluent builder that collects an increase, a discount, the installment total and the amount paid,
 * then creates either an Acrescimo or a Desconto from them.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class TipoOperacaoFactory
    {
        private decimal _acrescimo;
        private decimal _desconto;
        private decimal _totalParcelas;
        private decimal _valorQuitado;

        public virtual TipoOperacaoFactory SetarDesconto(decimal desconto)
        {
            this._desconto = desconto;
            return this;
        }

        public virtual TipoOperacaoFactory SetarAcrescimo(decimal acrescimo)
        {
            this._acrescimo = acrescimo;
            return this;
        }

        public virtual TipoOperacaoFactory SetarTotalParcelas(decimal totalParcelas)
        {
            this._totalParcelas = totalParcelas;
            return this;
        }

        public virtual TipoOperacaoFactory SetarValorQuitado(decimal valorQuitado)
        {
            this._valorQuitado = valorQuitado;
            return this;
        }

        public virtual TipoOperacao Criar()
        {
            // A positive increase wins even if a discount was set, and the discount is then
            // ignored. Otherwise a Desconto is built, with a discount of zero if none was set.
            if (this._acrescimo > decimal.Zero)
                return new Acrescimo(this._acrescimo, this._totalParcelas, this._valorQuitado);
            return new Desconto(this._desconto, this._totalParcelas, this._valorQuitado);
        }
    }
}
