/*
 * Holds one selection setting on the Selecao base, chosen by reference value and description.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class ObservacaoPadraoImpressoGenericoAnimal : Selecao
    {
        /// <summary>
        /// Both arguments go to the base in order, followed by fixed text naming the default note
        /// for the pet's generic printout.
        /// </summary>
        public ObservacaoPadraoImpressoGenericoAnimal(string valorReferencia, string descricaoReferencia)
            : base(valorReferencia, descricaoReferencia, "Observação padrão para impresso genérico do pet")
        {
        }

        public ObservacaoPadraoImpressoGenericoAnimal()
            : base()
        {
        }
    }
}
