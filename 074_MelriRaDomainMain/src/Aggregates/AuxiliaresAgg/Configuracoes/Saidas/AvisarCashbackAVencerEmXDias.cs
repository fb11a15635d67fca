/*
 * Integer setting built from a value plus its fixed description text. The parameterless
 * constructor leaves all initialisation to the base type's default constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AvisarCashbackAVencerEmXDias : Tipos.Inteiro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AvisarCashbackAVencerEmXDias(int valor)
            : base(valor, "Avisar quando faltarem exatamente")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AvisarCashbackAVencerEmXDias()
        {

        }
    }
}
