/*
 * Declares a date-time setting whose value and "Validade token" label go to the DataHora base;
 * Ifood.GetCredentials passes it on as the expiration time.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class AccessTokenExpirationTime : DataHora
    {
        public AccessTokenExpirationTime(DateTime valor) : base(valor, "Validade token") { }
        public AccessTokenExpirationTime() { }
    }
}
