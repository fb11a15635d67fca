/*
 * Declares a boolean setting that hands its value and the label "Utilizar ambiente homologação" to
 * the Boleano base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class PermitirAmbienteHomologacaoFNRH : Boleano
    {
        public PermitirAmbienteHomologacaoFNRH(bool valor) : base(valor, "Utilizar ambiente homologação") { }
        public PermitirAmbienteHomologacaoFNRH() { }
    }
}
