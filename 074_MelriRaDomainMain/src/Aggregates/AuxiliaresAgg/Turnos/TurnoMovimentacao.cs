/*
 * Adds a document and a movement type to a shift entry; both stay at defaults after the
 * parameterless constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    public class TurnoMovimentacao : TurnoLancamento
    {
        #region Properties
        public virtual string Documento { get; protected set; }
        public virtual TipoMovimentacao TipoMovimentacao { get; protected set; }
        #endregion

        #region Constructors
        public TurnoMovimentacao()
        {
        }

        #endregion
    }
}
