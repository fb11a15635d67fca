/*
 * Selection setting for the pre-sale message template, taking a reference and its description;
 * only the parameterless constructor turns on the HTML editor.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloMensagemPreVenda : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao
    {
        public ModeloMensagemPreVenda(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para Pré-venda")
        {
        }

        public ModeloMensagemPreVenda()
        {
            this.ExibirEditorHtml = true;
        }
    }
}
