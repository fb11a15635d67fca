/*
 * Returns a new Seguradora from its parameterless constructor on every call, and a subclass can
 * override Criar.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas {
    public class SeguradoraFactory {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Seguradora Criar() {
            return new Seguradora();
        }
    }
}
