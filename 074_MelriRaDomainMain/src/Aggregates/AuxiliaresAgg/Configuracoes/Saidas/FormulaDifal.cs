/*
 * ComboBox setting that chooses the DIFAL formula, with a single parameterless constructor that
 * hands the instance to Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class FormulaDifal : ComboBox
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormulaDifal()
        {
            Inicializar(this);
        }

        #endregion
    }
}
