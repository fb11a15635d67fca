/*
 * Boolean setting built from a value plus its fixed description text. The parameterless
 * constructor leaves all initialisation to the base type's default constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarPainelPedidosPontoDeVenda : Tipos.Boleano
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UtilizarPainelPedidosPontoDeVenda(bool valor)
            : base(valor, "Utilizar painel de pedidos")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UtilizarPainelPedidosPontoDeVenda()
        {

        }
    }
}
