/*
 * Holds one sending window per weekday for automatic WhatsApp messages, and Permite checks whether
 * a given moment falls inside the window set for its weekday.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class HorarioEnvioAutomaticoWhatsApp : Tipos.Tipo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HorarioEnvioAutomaticoWhatsApp(IList<HorarioEnvioDia> dias)
            : base("Horário permitido para envio automático")
        {
            // A null list becomes an empty one, so Permite then allows every moment.
            Dias = dias ?? new List<HorarioEnvioDia>();
        }

        public virtual IList<HorarioEnvioDia> Dias { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Permite(DateTime momento)
        {
            // Only the first entry for the weekday counts. The null-conditional covers the
            // parameterless constructor, which leaves Dias null.
            var dia = Dias?.FirstOrDefault(x => x.DiaSemana == momento.DayOfWeek);

            if (dia != null)
            {
                if (!dia.Habilitado)
                {
                    return false;
                }

                // Both bounds are inclusive: with a window of 08:00–18:00, exactly 18:00 returns
                // true and 18:00:01 returns false.
                return momento.TimeOfDay >= dia.HoraInicio && momento.TimeOfDay <= dia.HoraFim;
            }

            // A weekday with no entry has no restriction.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HorarioEnvioAutomaticoWhatsApp()
        {

        }
    }
}
