/*
 * Represents a road modal as an IModal holding an Rntrc string and a sequence of OrdemColeta,
 * created either through the two-argument constructor or through a fluent chain. Criar starts from
 * an empty instance, ComRntrc and ComOrdensColeta fill that same instance in place, and Build
 * copies the collected values into a fresh instance.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public partial class Rodoviario : IModal
    {
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rodoviario()
        {
            InternalOnValidate();
        }

        /// <summary>
        /// Unlike the private constructor, this one stores both values without calling
        /// InternalOnValidate; the sequence reference is kept as given, not copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Rodoviario(string rntrc, IEnumerable<OrdemColeta> ordensColeta)
        {
            Rntrc = rntrc;
            OrdensColeta = ordensColeta;
        }

        #endregion

        #region Properties

        public virtual string Rntrc {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        public virtual IEnumerable<OrdemColeta> OrdensColeta {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Rodoviario Criar()
        {
            return new Rodoviario();
        }

        /// <summary>
        /// Returns this same instance, so several calls can be chained before Build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Rodoviario ComRntrc(string rntrc)
        {
            Rntrc = rntrc;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Rodoviario ComOrdensColeta(IEnumerable<OrdemColeta> ordensColeta)
        {
            OrdensColeta = ordensColeta;
            return this;
        }

        /// <summary>
        /// The returned instance holds its own references, so later Com calls on the builder do not
        /// change it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Rodoviario Build()
        {
            return new Rodoviario(Rntrc, OrdensColeta);
        }

        #endregion
    }
}
