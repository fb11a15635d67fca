/*
 * Declares Entregador, which has no state and only an empty parameterless constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class Entregador
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Entregador()
        {
        }
    }
}
