/*
 * Represents a condition holding a sequence of items: Criar returns an empty instance, and
 * ComItens stores the items and returns a new instance built from them by Build.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    public class Condicao
    {
        #region constructor

        public Condicao() { }
        public Condicao(IEnumerable<Item> itens) 
        {
            Itens = itens;
        }

        #endregion

        #region properties

        public virtual IEnumerable<Item> Itens { get; protected set; }

        #endregion

        #region methods

        public static Condicao Criar()
        {
            return new Condicao();
        }

        /// <summary>
        /// Also assigns Itens on this instance, so the original and the returned copy refer to the
        /// same sequence.
        /// </summary>
        public virtual Condicao ComItens(IEnumerable<Item> itens)
        {
            Itens = itens;
            return Build();
        }

        public virtual Condicao Build()
        {
            return new Condicao(Itens);
        }

        #endregion
    }
}
