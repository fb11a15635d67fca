/*
 * Wraps an access token string as a Texto setting; both constructors hand the base class the same
 * fixed name, "Access token".
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.DePagar
{
    public class AccessToken : Texto
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccessToken(string valor) : base(valor, "Access token") { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccessToken() : base("Access token") { }
    }
}
