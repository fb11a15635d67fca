/*
 * Holds a registration number and its UF behind protected setters. The two-argument constructor
 * checks the number's length and asserts that the UF is not null, then assigns both values; the
 * parameterless one sets nothing.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class CRF
    {
        // Properties
        public virtual string Numero { get; protected set; }
        public virtual UF Uf { get; protected set; }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CRF()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CRF(string numero, UF uf)
        {
            AssertionConcern.AssertArgumentLength(numero, 0, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(Numero), GetType().Name));
            // Both checks run before either property is assigned.
            AssertionConcern.AssertArgumentNotNull(uf, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Uf), GetType().Name));

            Numero = numero;
            Uf = uf;
        }
    }
}
