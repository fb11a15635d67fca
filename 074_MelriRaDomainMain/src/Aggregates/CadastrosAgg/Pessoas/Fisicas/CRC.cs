/*
 * Holds a registration number and its UF behind protected setters. The parameterless constructor
 * leaves both unset, while the two-argument one checks the number first and then assigns both.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class CRC
    {
        // Properties
        public virtual string Numero { get; protected set; }
        public virtual UF Uf { get; protected set; }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CRC()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CRC(string numero, UF uf)
        {
            // The bounds 0 to int.MaxValue admit a number of any length, including an empty one.
            AssertionConcern.AssertArgumentLength(numero, 0, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(Numero), GetType().Name));

            Numero = numero;
            Uf = uf;
        }
    }
}
