/*
 * Integer setting for how many rooms the room map shows; value and label go to the base type, and
 * no check is added.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class QuantidadeQuartosExibirMapaQuartos : Inteiro
    {
        public QuantidadeQuartosExibirMapaQuartos(int valor)
            : base(valor, "Quantidade de quartos a serem exibidos no mapa de quartos")
        {
        }

        public QuantidadeQuartosExibirMapaQuartos()
        {
        }
    }
}
