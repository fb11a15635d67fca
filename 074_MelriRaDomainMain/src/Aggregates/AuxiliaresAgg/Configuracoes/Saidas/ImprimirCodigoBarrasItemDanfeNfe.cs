/*
 * Boolean switch for printing each item's barcode on the NF-e DANFE. The flag and label go to
 * Boleano, or Inicializar receives the instance when no flag is given.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class ImprimirCodigoBarrasItemDanfeNfe : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImprimirCodigoBarrasItemDanfeNfe(bool valor)
            : base(valor, "Imprimir código de barras do item - NF-e")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImprimirCodigoBarrasItemDanfeNfe()
        {
            Inicializar(this);
        }

        #endregion
    }
}
