/*
 * Holds a token string as a Texto setting named "Token"; unlike the Token class of the same name
 * in the Dominio namespace, it defines no Valido check.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.DePagar
{
    public class Token : Texto
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Token(string valor) : base(valor, "Token") { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Token() : base("Token") { }
    }
}
