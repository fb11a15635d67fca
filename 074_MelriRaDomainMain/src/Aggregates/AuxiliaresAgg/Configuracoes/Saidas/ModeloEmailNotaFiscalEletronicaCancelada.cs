/*
 * Records a chosen template for the cancelled case through Tipos.Selecao, handing reference,
 * description and a fixed label to the base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailNotaFiscalEletronicaCancelada : Tipos.Selecao
    {
        public ModeloEmailNotaFiscalEletronicaCancelada(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para NF-e/NFC-e cancelada") { }
        public ModeloEmailNotaFiscalEletronicaCancelada() : base() { }
    }
}
