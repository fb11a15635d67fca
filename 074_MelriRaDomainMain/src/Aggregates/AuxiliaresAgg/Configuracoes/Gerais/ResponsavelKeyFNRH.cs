/*
 * Declares a text setting that passes its value and the label "CPF do responsável" to the Texto
 * base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class ResponsavelKeyFNRH : Texto
    {
        public ResponsavelKeyFNRH(string valor) : base(valor, "CPF do responsável") { }
        public ResponsavelKeyFNRH() { }
    }
}
