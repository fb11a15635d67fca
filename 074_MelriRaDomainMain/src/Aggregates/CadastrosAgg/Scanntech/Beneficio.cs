/*
 * Holds the items of a benefit. Criar returns an empty instance, and ComItens sets the list on it
 * before returning a new object from Build.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
    public class Beneficio
    {
        #region Propriedades

        /// <summary>
        /// Lista de Itens
        /// </summary>
        public virtual IEnumerable<Item> Itens { get; protected set; }
        #endregion

        #region Construtores
        public Beneficio()
        {
        }

        public Beneficio(IEnumerable<Item> itens)
        {
            this.Itens = itens;
        }
        #endregion

        #region Métodos
        public static Beneficio Criar()
        {
            return new Beneficio();
        }

        public virtual Beneficio ComItens(IEnumerable<Item> itens)
        {
            // The receiver is changed as well as the copy.
            this.Itens = itens;
            return this.Build();
        }

        public virtual Beneficio Build()
        {
            // The copy gets the same enumerable reference, so both objects share one list.
            return new Beneficio(this.Itens);
        }
        #endregion
    }
}
