/*
 * Holds a counter key string as a Texto setting named "Chave do contador" and adds a check that a
 * value is present.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio
{
    public class ChaveContador : Texto
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChaveContador(string valor) : base(valor, "Chave do contador") { }

        /// <summary>
        /// Only null and "" fail; a whitespace value such as " " counts as valid.
        /// </summary>
        public virtual Boolean Valido => !String.IsNullOrEmpty(this.Valor);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChaveContador() : base("Chave do contador") { }
    }
}
