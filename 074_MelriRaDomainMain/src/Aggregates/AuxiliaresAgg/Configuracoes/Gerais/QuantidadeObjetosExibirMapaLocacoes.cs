/*
 * Holds one whole-number setting on the Inteiro base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class QuantidadeObjetosExibirMapaLocacoes : Inteiro
    {
        /// <summary>
        /// The count goes to the base with fixed text naming how many objects are shown on the
        /// rentals map.
        /// </summary>
        public QuantidadeObjetosExibirMapaLocacoes(int valor)
            : base(valor, "Quantidade de objetos a serem exibidos no mapa de locações")
        {
        }

        public QuantidadeObjetosExibirMapaLocacoes()
            : base()
        {
        }
    }
}
