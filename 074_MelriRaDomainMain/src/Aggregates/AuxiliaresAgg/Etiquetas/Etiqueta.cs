/*
 * Holds the width and height of one label. The two-argument constructor asserts that both are
 * positive, while the parameterless constructor skips the checks and leaves both at 0.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    public class Etiqueta
    {
        private decimal _altura;
        private decimal _largura;

        public virtual decimal Altura
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _altura;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => _altura = value;
        }
        public virtual decimal Largura
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _largura;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set => _largura = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Etiqueta(decimal altura, decimal largura)
        {
            // Largura is checked before Altura. Each message is formatted with the property name
            // and the runtime type name, so a subclass reports its own name.
            AssertionConcern.AssertArgumentTrue(largura > 0, string.Format(Messages.exception_Invalido, nameof(Largura), GetType().Name));
            AssertionConcern.AssertArgumentTrue(altura > 0, string.Format(Messages.exception_Invalido, nameof(Altura), GetType().Name));

            Altura = altura;
            Largura = largura;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Etiqueta()
        {
        }
    }
}
