/*
 * Declares a text setting that hands its value and the label "Token" to the Texto base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class TokenDePagar : Texto
    {
        public TokenDePagar(string valor) : base(valor, "Token") { }
        public TokenDePagar() { }
    }
}
