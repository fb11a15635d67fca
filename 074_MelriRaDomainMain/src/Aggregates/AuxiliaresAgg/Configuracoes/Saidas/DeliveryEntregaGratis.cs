/*
 * Boolean switch for waiving the delivery fee on orders above a total. The flag and its label go
 * to the Boleano base, while the empty constructor calls Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class DeliveryEntregaGratis : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeliveryEntregaGratis(bool valor)
            : base(valor, "Isentar taxa de entrega para pedidos com total superior à")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeliveryEntregaGratis()
        {
            Inicializar(this);
        }

        #endregion
    }
}
