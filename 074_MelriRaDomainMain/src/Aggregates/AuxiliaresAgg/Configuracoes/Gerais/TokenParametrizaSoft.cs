/*
 * Holds a text setting on the Texto base, labelled as the token used for an external API
 * integration.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class TokenParametrizaSoft : Tipos.Texto
    {
        public TokenParametrizaSoft(string valor) : base(valor, "Token para integração com API (ADV Integra/Parametriza Soft)") { }

        public TokenParametrizaSoft() { }
    }
}
