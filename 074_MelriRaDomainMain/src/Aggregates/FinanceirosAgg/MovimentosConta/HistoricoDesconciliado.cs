/*
 * A history entry that records a desconciliation, laid out the same way as the conciliated entry
 * but with its own text.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public class HistoricoDesconciliado : Historico
    {
        public virtual string Observacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Data is left at DateTime.MinValue when no one sets it, because the only constructor here
        /// never stamps the time.
        /// </summary>
        public override string ToHistorico { [MethodImpl(MethodImplOptions.NoInlining)] get { return string.Format("Desconciliado - {0:g} - Usuário: {1} - Obs.: {2} ", Data, NomeUsuario, Observacao); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HistoricoDesconciliado() { }
    }
}
