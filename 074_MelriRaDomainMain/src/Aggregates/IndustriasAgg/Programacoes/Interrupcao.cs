/*
 * Describes a production stop with a start, an end and a reason, and is created through a fluent
 * builder. Criar returns an empty instance, and each Com method sets a value on that same instance
 * and returns it for chaining. Build then copies the current values into a fresh Interrupcao.
 * Duracao is not stored; it is derived from the two times each time it is read.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes
{
    public class Interrupcao
    {
        public virtual DateTime DataHoraInicial { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual DateTime DataHoraFinal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string Motivo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Example: 08:00 to 09:30 gives 1.5 hours, which CalculoTempo then formats. A final time
        /// before the initial one yields a negative hour count, which is passed on unchanged.
        /// </summary>
        public virtual string Duracao { [MethodImpl(MethodImplOptions.NoInlining)] get => new CalculoTempo((decimal)(DataHoraFinal - DataHoraInicial).TotalHours).TempoString; }

        /// <summary>
        /// Both constructors are private, so outside code can only get an instance through Criar
        /// and Build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Interrupcao()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Interrupcao(DateTime dataHoraInicial, DateTime dataHoraFinal, string motivo)
        {
            DataHoraInicial = dataHoraInicial;
            DataHoraFinal = dataHoraFinal;
            Motivo = motivo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Interrupcao Criar()
        {
            return new Interrupcao();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Interrupcao ComDataHoraInicial(DateTime dataHoraInicial)
        {
            DataHoraInicial = dataHoraInicial;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Interrupcao ComDataHoraFinal(DateTime dataHoraFinal)
        {
            DataHoraFinal = dataHoraFinal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Interrupcao ComMotivo(string motivo)
        {
            Motivo = motivo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Interrupcao Build()
        {
            // The returned object is separate, so later Com calls on the builder do not change it.
            return new Interrupcao(DataHoraInicial, DataHoraFinal, Motivo);
        }

    }
}
