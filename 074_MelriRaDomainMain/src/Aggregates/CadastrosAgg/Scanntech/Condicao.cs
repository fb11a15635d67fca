/*
 * Groups the items and accepted payment methods that make up a condition. Criar returns an empty
 * object, and each Com* method sets one property on the receiver and then returns a new object
 * from Build with both properties. Because Build copies both values,
 * Criar().ComItens(a).ComFormasPagamento(b) ends with a and b together.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
    public class Condicao
    {
        #region Propriedades

        /// <summary>
        /// Lista de Itens
        /// </summary>
        public virtual IEnumerable<Item> Itens { get; protected set; }

        /// <summary>
        /// Información de las formas de pagos aceptadas por el establecimiento que realizó la selección.
        /// </summary>
        public virtual IEnumerable<FormaPagamento> FormasPagamento { get; protected set; }

        #endregion

        #region Construtores
        public Condicao()
        {
        }

        public Condicao(IEnumerable<Item> itens, IEnumerable<FormaPagamento> formasPagamento)
        {
            this.Itens = itens;
            // Either list may be null; nothing is checked.
            this.FormasPagamento = formasPagamento;
        }

        #endregion

        #region Métodos

        public static Condicao Criar()
        {
            return new Condicao();
        }

        public virtual Condicao ComItens(IEnumerable<Item> itens)
        {
            this.Itens = itens;
            // Sets the property on this instance as well, then returns a different object.
            return this.Build();
        }

        public virtual Condicao ComFormasPagamento(IEnumerable<FormaPagamento> formasPagamento)
        {
            this.FormasPagamento = formasPagamento;
            return this.Build();
        }

        public virtual Condicao Build()
        {
            // Both enumerables are passed by reference, so the copy and the receiver share the
            // same lists.
            return new Condicao(this.Itens, this.FormasPagamento);
        }
        #endregion
    }
}
