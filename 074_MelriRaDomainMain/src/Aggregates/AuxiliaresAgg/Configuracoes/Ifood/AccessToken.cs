/*
 * Declares a text setting that hands its value and the "Access token" label to the Texto base;
 * Ifood trims it into its credentials.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class AccessToken : Texto
    {
        public AccessToken(string valor) : base(valor, "Access token") { }
        public AccessToken() { }
    }
}
