/*
 * Boolean switch for sending reminders of animal vaccinations close to their scheduled date. The
 * flag and its label go to Boleano, and the empty constructor calls Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class EnviarInformacoesVacinacoesAnimais : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarInformacoesVacinacoesAnimais(bool valor)
            : base(valor, "Enviar lembrete de vacinações próximas do agendamento")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarInformacoesVacinacoesAnimais()
        {
            Inicializar(this);
        }

        #endregion
    }
}
