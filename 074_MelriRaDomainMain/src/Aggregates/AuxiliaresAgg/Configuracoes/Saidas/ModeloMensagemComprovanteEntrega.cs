/*
 * Selection setting naming the message template used for the service-order delivery receipt.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloMensagemComprovanteEntrega : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao
    {
        public ModeloMensagemComprovanteEntrega(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para Comprovante de entrega da ordem de serviço")
        {
        }

        public ModeloMensagemComprovanteEntrega()
        {
            // Set only by the parameterless constructor; the two-argument one leaves
            // ExibirEditorHtml at whatever Selecao gives it.
            this.ExibirEditorHtml = true;
        }
    }
}
