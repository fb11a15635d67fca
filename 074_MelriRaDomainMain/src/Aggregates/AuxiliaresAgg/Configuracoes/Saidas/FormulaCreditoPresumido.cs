/*
 * ComboBox setting that chooses the formula for presumed tax credit. It has only a parameterless
 * constructor, which passes itself to Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class FormulaCreditoPresumido : ComboBox
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FormulaCreditoPresumido()
        {
            Inicializar(this);
        }

        #endregion
    }
}
