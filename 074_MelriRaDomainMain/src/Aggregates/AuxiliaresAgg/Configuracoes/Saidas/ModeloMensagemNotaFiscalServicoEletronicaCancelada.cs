/*
 * Selection setting for the cancelled NFS-e message template, holding a reference and its
 * description.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloMensagemNotaFiscalServicoEletronicaCancelada : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao
    {
        public ModeloMensagemNotaFiscalServicoEletronicaCancelada(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para NFS-e cancelada")
        {
        }

        public ModeloMensagemNotaFiscalServicoEletronicaCancelada()
        {
            // Turned on only in the parameterless constructor; instances built with a reference
            // keep the ExibirEditorHtml value Selecao gives them.
            this.ExibirEditorHtml = true;
        }
    }
}
