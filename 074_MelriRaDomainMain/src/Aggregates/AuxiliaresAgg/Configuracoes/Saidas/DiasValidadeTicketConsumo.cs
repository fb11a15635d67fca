/*
 * Integer setting for how many days a consumption ticket stays valid. Only a parameterless
 * constructor exists, so callers cannot pass a value here, and Inicializar receives the new
 * instance.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class DiasValidadeTicketConsumo : Inteiro
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DiasValidadeTicketConsumo()
        {
            Inicializar(this);
        }

        #endregion
    }
}
