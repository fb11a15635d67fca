/*
 * Models a record identified only by a code string, fixed at construction because the setter is
 * protected.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class Frentista
    {
        #region Properties

        public virtual string Codigo { get; protected set; }

        #endregion

        #region Construtores

        public Frentista(string codigo) : this()
        {
            // A length check with a lower bound of one runs before the code is stored.
            AssertionConcern.AssertArgumentLength(codigo, 1, int.MaxValue, string.Format(Resources.Messages.exception_Invalido, nameof(Codigo), this.GetType().Name));
            this.Codigo = codigo;
        }

        public Frentista()
        {
        }

        #endregion
    }
}
