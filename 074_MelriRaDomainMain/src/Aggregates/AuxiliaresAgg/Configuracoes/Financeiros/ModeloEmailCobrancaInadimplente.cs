/*
 * Selecao setting that holds the chosen reference and description of the collection e-mail
 * template for customers in default.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class ModeloEmailCobrancaInadimplente : Selecao
    {
        public ModeloEmailCobrancaInadimplente(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Modelo de e-mail para inadimplentes")
        { }

        public ModeloEmailCobrancaInadimplente() { }
    }
}
