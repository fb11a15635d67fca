/*
 * Holds the token expiry moment for the Dominio group as a DataHora setting, named "Validade
 * token" just like AccessTokenExpirationTime in DePagar.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio
{
    public class TempoExpiracao : DataHora
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TempoExpiracao(DateTime valor) : base(valor, "Validade token") { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TempoExpiracao() : base("Validade token") { }
    }
}
