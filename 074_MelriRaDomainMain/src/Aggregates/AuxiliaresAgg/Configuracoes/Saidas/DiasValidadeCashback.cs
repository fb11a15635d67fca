/*
 * Integer setting for how many days cashback stays valid, on the Inteiro base. The value passes
 * straight through, and this class adds no range check, so zero or negative counts are not refused
 * here.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class DiasValidadeCashback : Inteiro
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DiasValidadeCashback(int valor)
            : base(valor, "Dias de validade para o cashback")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DiasValidadeCashback()
        {
            Inicializar(this);
        }

        #endregion
    }
}
