/*
 * Integer setting for how many days the room map shows; the number is forwarded to the base type
 * unchecked by this class.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class QuantidadeDiasExibirMapaQuartos : Inteiro
    {
        public QuantidadeDiasExibirMapaQuartos(int valor)
            : base(valor, "Quantidade de dias a serem exibidos no mapa de quartos")
        {
        }

        public QuantidadeDiasExibirMapaQuartos()
        {
        }
    }
}
