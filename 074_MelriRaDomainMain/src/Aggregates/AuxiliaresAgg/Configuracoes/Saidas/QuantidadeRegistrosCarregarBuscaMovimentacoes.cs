/*
 * Integer setting type that adds only a parameterless constructor, so its value and description
 * are left entirely to the base type.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class QuantidadeRegistrosCarregarBuscaMovimentacoes : Tipos.Inteiro
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuantidadeRegistrosCarregarBuscaMovimentacoes()
        {

        }
    }
}
