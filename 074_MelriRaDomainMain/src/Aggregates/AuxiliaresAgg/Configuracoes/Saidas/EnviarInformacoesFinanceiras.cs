/*
 * Boolean switch for sending reminders of open instalments and of those close to their due date. A
 * supplied flag goes with a fixed label to Boleano; otherwise Inicializar runs.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class EnviarInformacoesFinanceiras : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarInformacoesFinanceiras(bool valor)
            : base(valor, "Enviar lembrete de parcelas em aberto e próximas do vencimento")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarInformacoesFinanceiras()
        {
            Inicializar(this);
        }

        #endregion
    }
}
