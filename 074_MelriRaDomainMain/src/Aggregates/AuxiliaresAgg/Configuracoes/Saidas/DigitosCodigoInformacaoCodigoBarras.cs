/*
 * ComboBox-based setting for the digits of the information code in barcodes. Its single
 * constructor takes no arguments and passes the new instance to Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class DigitosCodigoInformacaoCodigoBarras : ComboBox
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DigitosCodigoInformacaoCodigoBarras()
        {
            Inicializar(this);
        }

        #endregion
    }
}
