/*
 * Records a chosen template through Tipos.Selecao, passing the reference, its description and a
 * fixed label to the base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailOrcamento : Tipos.Selecao
    {
        public ModeloEmailOrcamento(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para Orçamento") { }
        public ModeloEmailOrcamento() : base() { }
    }
}
