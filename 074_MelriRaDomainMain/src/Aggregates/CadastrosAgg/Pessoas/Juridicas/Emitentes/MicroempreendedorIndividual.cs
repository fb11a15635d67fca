/*
 * Wraps one Habilitado flag that is set only at construction.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes
{
    public class MicroempreendedorIndividual
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MicroempreendedorIndividual(bool habilitado)
        {
            this.Habilitado = habilitado;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MicroempreendedorIndividual()
        {
        }

        public virtual bool Habilitado
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set;
        }

        /// <summary>
        /// Criar always yields an enabled instance, whereas the parameterless constructor leaves
        /// Habilitado false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MicroempreendedorIndividual Criar()
        {
            return new MicroempreendedorIndividual(true);
        }
    }
}
