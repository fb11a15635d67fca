/*
 * Holds the token string for the Dominio group as a Texto setting named "Token"; Valido is true
 * only when the value is neither null nor empty.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio
{
    public class Token : Texto
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Token(string valor) : base(valor, "Token") { }

        public virtual Boolean Valido => !String.IsNullOrEmpty(this.Valor);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Token() : base("Token") { }
    }
}
