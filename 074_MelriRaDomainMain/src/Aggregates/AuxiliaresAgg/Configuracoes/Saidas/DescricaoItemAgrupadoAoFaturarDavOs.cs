/*
 * Text setting for the description of the grouped service line when a DAV-OS is invoiced. The
 * string constructor forwards the value and label to Texto, and the empty one calls Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class DescricaoItemAgrupadoAoFaturarDavOs : Texto
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DescricaoItemAgrupadoAoFaturarDavOs(string valor)
            : base(valor, "Descrição do serviço agrupado ao faturar DAV-OS")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DescricaoItemAgrupadoAoFaturarDavOs()
        {
            Inicializar(this);
        }

        #endregion
    }
}
