/*
 * Selecao setting that holds the chosen reference and description of the e-mail template for
 * boletos, under a fixed label.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    using Tipos;

    public class ModeloEmailBoleto : Selecao
    {
        public ModeloEmailBoleto(string referencia, string descricaoReferencia)
          : base(referencia, descricaoReferencia, "Modelo de e-mail para boletos")
        { }

        public ModeloEmailBoleto() { }
    }
}
