/*
 * Holds a token expiry moment as a DataHora setting; both constructors pass the fixed name
 * "Validade token", the same name TempoExpiracao uses in the Dominio group.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.DePagar
{
    public class AccessTokenExpirationTime : DataHora
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccessTokenExpirationTime(DateTime valor) : base(valor, "Validade token") { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AccessTokenExpirationTime() : base("Validade token") { }
    }
}
