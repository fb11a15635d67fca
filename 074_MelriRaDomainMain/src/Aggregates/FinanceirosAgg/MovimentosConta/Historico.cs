/*
 * An abstract layer between the history-entry subtypes and HistoricoPersistencia, where both
 * constructors pass straight through to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public abstract class Historico : HistoricoPersistencia
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Historico(string nomeUsuario) : base(nomeUsuario) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Historico() { }
    }
}
