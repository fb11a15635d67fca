/*
 * Text setting for the default room-map situation, labeled by the value constructor and defaulting
 * to an empty string. Validity is left to the base class.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SituacaoPadraoMapaQuartos : Texto
    {
        public SituacaoPadraoMapaQuartos(string valor) : base(valor, "Situação padrão mapa de quartos") { }

        public SituacaoPadraoMapaQuartos() : base()
        {
            this.Valor = string.Empty;
        }
    }
}
