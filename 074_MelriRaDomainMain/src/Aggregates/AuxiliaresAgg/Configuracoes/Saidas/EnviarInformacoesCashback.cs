/*
 * Boolean setting built from a value plus its fixed description text. The empty parameterless
 * constructor leaves initialisation to the base type's default constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class EnviarInformacoesCashback : Tipos.Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarInformacoesCashback(bool valor)
            : base(valor, "Enviar informações de cashback aos clientes")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarInformacoesCashback()
        {

        }
    }
}
