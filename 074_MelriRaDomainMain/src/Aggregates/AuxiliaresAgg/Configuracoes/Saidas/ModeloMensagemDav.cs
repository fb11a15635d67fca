/*
 * Selection setting for the DAV message template, taking a reference and its description; only the
 * parameterless constructor turns on the HTML editor.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloMensagemDav : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao
    {
        public ModeloMensagemDav(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para DAV")
        {
        }

        public ModeloMensagemDav()
        {
            this.ExibirEditorHtml = true;
        }
    }
}
