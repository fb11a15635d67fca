/*
 * Holds road modal data as an IModal: a vehicle plate, a chartering authorization term, a state
 * registration number, a Proprietario and a Fretamento. Every setter is protected, so outside code
 * sets values only through the public constructor or the Com methods. Each Com method writes its
 * value to the current instance and then returns a new instance from Build. A chain therefore
 * builds up its values across a series of separate objects rather than one, with every step
 * allocating a new instance.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public partial class RodoviarioCteOs : IModal
    {
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        private RodoviarioCteOs()
        {
            InternalOnValidate();
        }

        /// <summary>
        /// InternalOnValidate runs before the five assignments below, so at that moment every
        /// property still holds its default value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RodoviarioCteOs(string placaVeiculo, string termoAutorizacaoFretamento, string numeroRegistroEstadual,
            Proprietario proprietario, Fretamento fretamento)
        {
            InternalOnValidate();
            PlacaVeiculo = placaVeiculo;
            TermoAutorizacaoFretamento = termoAutorizacaoFretamento;
            NumeroRegistroEstadual = numeroRegistroEstadual;
            Proprietario = proprietario;
            Fretamento = fretamento;
        }

        #endregion

        #region Properties

        public virtual string PlacaVeiculo {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        public virtual string TermoAutorizacaoFretamento {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        public virtual string NumeroRegistroEstadual {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        public virtual Proprietario Proprietario {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        public virtual Fretamento Fretamento {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RodoviarioCteOs Criar()
        {
            return new RodoviarioCteOs();
        }

        /// <summary>
        /// Example: Criar().ComPlacaVeiculo("ABC").ComFretamento(f) first creates A with every
        /// property null. It then sets A's plate and returns B, which carries "ABC". Next it sets
        /// B's Fretamento and returns C, which holds both values, while A keeps only the plate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RodoviarioCteOs ComPlacaVeiculo(string placaVeiculo)
        {
            PlacaVeiculo = placaVeiculo;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RodoviarioCteOs ComTermoAutorizacaoFretamento(string termoAutorizacaoFretamento)
        {
            TermoAutorizacaoFretamento = termoAutorizacaoFretamento;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RodoviarioCteOs ComNumeroRegistroEstadual(string numeroRegistroEstadual)
        {
            NumeroRegistroEstadual = numeroRegistroEstadual;
            return Build();
        }

        /// <summary>
        /// Like the other Com methods, this writes to the instance it is called on but hands back a
        /// different one, so callers must use the return value to see the update.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RodoviarioCteOs ComProprietario(Proprietario proprietario)
        {
            Proprietario = proprietario;
            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RodoviarioCteOs ComFretamento(Fretamento fretamento)
        {
            Fretamento = fretamento;
            return Build();
        }

        /// <summary>
        /// Called by every Com method, so each Com call produces one new instance that carries all
        /// five current values through the public constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RodoviarioCteOs Build()
        {
            return new RodoviarioCteOs(PlacaVeiculo, TermoAutorizacaoFretamento, NumeroRegistroEstadual, Proprietario,
                Fretamento);
        }

        #endregion
    }
}
