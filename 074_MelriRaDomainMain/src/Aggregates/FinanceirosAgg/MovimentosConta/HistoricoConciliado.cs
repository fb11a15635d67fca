/*
 * A history entry that records a conciliation, built as a text line from the inherited date, the
 * user name and an observation.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public class HistoricoConciliado : Historico
    {
        public virtual string Observacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// The g format gives the short date and time for the current culture, and a null
        /// Observacao comes out as empty text.
        /// </summary>
        public override string ToHistorico { [MethodImpl(MethodImplOptions.NoInlining)] get { return string.Format("Conciliado - {0:g} - Usuário: {1} - Obs.: {2} ", Data, NomeUsuario, Observacao); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HistoricoConciliado() { }
    }
}
