/*
 * Selection setting for the NFS-e message template, built from a reference and its description and
 * labelled for display.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ModeloMensagemNotaFiscalServicoEletronica : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao
    {
        public ModeloMensagemNotaFiscalServicoEletronica(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para NFS-e")
        {
        }

        public ModeloMensagemNotaFiscalServicoEletronica()
        {
            // The HTML editor flag is set only here, not by the two-argument constructor.
            this.ExibirEditorHtml = true;
        }
    }
}
