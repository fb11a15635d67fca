/*
 * Selection setting for the DAV-OS message template, taking a reference and its description; only
 * the parameterless constructor turns on the HTML editor.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloMensagemDavOs : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao
    {
        public ModeloMensagemDavOs(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para DAV-OS")
        {
        }

        public ModeloMensagemDavOs()
        {
            this.ExibirEditorHtml = true;
        }
    }
}
