/*
 * Pairs a column LinhaColuna and a row LinhaColuna into one Item, with no id or base entity of its
 * own.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades
{
    public class Item
    {
        /// <summary>
        /// The column comes first in the parameter list, and both values are asserted non-null,
        /// column before row.
        /// </summary>
        public Item(LinhaColuna coluna, LinhaColuna linha)
            : base()
        {
            AssertionConcern.AssertArgumentNotNull(coluna, string.Format(Messages.exception_NaoPodeSerNulo, "Coluna", this.GetType().Name));
            Coluna = coluna;

            AssertionConcern.AssertArgumentNotNull(linha, string.Format(Messages.exception_NaoPodeSerNulo, "Linha", this.GetType().Name));
            Linha = linha;
        }

        public virtual LinhaColuna Linha { get; protected set; }
        public virtual LinhaColuna Coluna { get; protected set; }

        public Item()
            : base()
        {

        }

    }
}
