/*
 * Holds one whole-number setting on the Inteiro base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class QuantidadeDiasExibirMapaLocacoes : Inteiro
    {
        /// <summary>
        /// The count goes to the base with fixed text naming the number of days shown on the
        /// rentals map.
        /// </summary>
        public QuantidadeDiasExibirMapaLocacoes(int valor)
            : base(valor, "Quantidade de dias a serem exibidos no mapa de locações")
        {
        }

        public QuantidadeDiasExibirMapaLocacoes()
            : base()
        {
        }
    }
}
