/*
 * Selecao setting that holds the chosen reference and description of the collection e-mail
 * template for customers who are up to date.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class ModeloEmailCobrancaAdimplente : Selecao
    {
        public ModeloEmailCobrancaAdimplente(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Modelo de e-mail para adimplentes")
        { }

        public ModeloEmailCobrancaAdimplente() { }
    }
}
