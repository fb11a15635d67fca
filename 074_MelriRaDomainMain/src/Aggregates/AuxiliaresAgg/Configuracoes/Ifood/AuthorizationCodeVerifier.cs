/*
 * Declares a text setting labelled "Authorization code verifier", whose value Ifood trims and
 * passes into the credentials it builds.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class AuthorizationCodeVerifier : Texto
    {
        public AuthorizationCodeVerifier(string valor) : base(valor, "Authorization code verifier") { }
        public AuthorizationCodeVerifier() { }
    }
}
