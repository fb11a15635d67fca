/*
 * Boolean setting built from a value plus its fixed description text. The parameterless
 * constructor leaves all initialisation to the base type's default constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ValidarEstoqueAoFaturar : Tipos.Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidarEstoqueAoFaturar(bool valor)
            : base(valor, "Impedir estoque negativo ao faturar DAV, DAV-OS ou Orçamento")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValidarEstoqueAoFaturar()
        {

        }
    }
}
