/*
 * Boolean switch for sending reminders of animal consultations that are close to their scheduled
 * date. The constructors either pass the flag and label to Boleano or call Inicializar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class EnviarInformacoesConsultasAnimais : Boleano
    {
        #region Construtores

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarInformacoesConsultasAnimais(bool valor)
            : base(valor, "Enviar lembrete de consultas próximas do agendamento")
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnviarInformacoesConsultasAnimais()
        {
            Inicializar(this);
        }

        #endregion
    }
}
