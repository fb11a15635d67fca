/*
 * Pairs a 64-bit NumeroNota with a decimal Volume. Protected setters keep outside code from
 * changing them after construction, and the empty constructor leaves both at zero.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel
{
    public class VolumeRecebido
    {
        private Int64 _numeroNota;
        private decimal _volume;

        public VolumeRecebido(Int64 numeroNota, decimal volume)
        {
            NumeroNota = numeroNota;
            Volume = volume;
        }

        public virtual Int64 NumeroNota
        {
            get { return _numeroNota; }
            protected set { _numeroNota = value; }
        }

        public virtual decimal Volume
        {
            get { return _volume; }
            protected set { _volume = value; }
        }

        public VolumeRecebido()
        {
        }
    }
}
