/*
 * Boolean switch requiring the payment to be checked before a manual invoice is saved. The bool
 * constructor forwards the flag and label to Boleano.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class ExigirConferenciaPagamentoNotaManual : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExigirConferenciaPagamentoNotaManual(bool valor)
            : base(valor, "Exigir conferência do pagamento antes de gravar a nota manual")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExigirConferenciaPagamentoNotaManual()
        {
            // Without a flag, Inicializar receives the new instance.
            Inicializar(this);
        }

        #endregion
    }
}
