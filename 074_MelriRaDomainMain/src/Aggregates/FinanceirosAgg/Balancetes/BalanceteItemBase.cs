/*
 * Holds a balance entry's value, unique code and grouped sub-items. It serves as the movement
 * input to Balancete and as the base of its output lines.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
// ReSharper disable UnusedAutoPropertyAccessor.Global

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes
{
    public class BalanceteItemBase : IItemEntityTreeValor
    {
        private readonly decimal valor;
        private readonly string codigoUnico;
        private readonly IEnumerable<IItemAgrupamento> itens;

        /// <summary>
        /// Stores the arguments as given; a null itens stays null.
        /// </summary>
        public BalanceteItemBase(decimal valor, string codigoUnico, IEnumerable<IItemAgrupamento> itens)
        {
            this.valor = valor;
            this.codigoUnico = codigoUnico;
            this.itens = itens;
        }

        public virtual decimal Valor => valor;

        public virtual string CodigoUnico => codigoUnico;

        public virtual IEnumerable<IItemAgrupamento> Itens => itens;

        /// <summary>
        /// The parameterless constructor leaves the value at zero and the code and sub-items null.
        /// </summary>
        public BalanceteItemBase()
        {
            
        }
    }
}
