/*
 * Maps an indicator string to an IndicadorProducaoPropriaTerceiro: "T" in either case gives
 * Terceiro, while null, empty or any other value gives ProducaoPropria.
 */
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IndicadoresProducaoPropriaTerceiro
{
    public class IndicadorProducaoPropriaTerceiroFactory
    {
        public virtual IndicadorProducaoPropriaTerceiro Criar(string indicador)
        {
            if (!string.Equals(indicador, "T", System.StringComparison.OrdinalIgnoreCase))
                return new ProducaoPropria();

            return new Terceiro();
        }
    }
}
