/*
 * Keeps a selected template for the cancelled case through Tipos.Selecao, passing reference,
 * description and a fixed label to the base constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloEmailNotaFiscalServicoEletronicaCancelada : Tipos.Selecao
    {
        public ModeloEmailNotaFiscalServicoEletronicaCancelada(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de e-mail para NFS-e cancelada") { }
        public ModeloEmailNotaFiscalServicoEletronicaCancelada() : base() { }
    }
}
