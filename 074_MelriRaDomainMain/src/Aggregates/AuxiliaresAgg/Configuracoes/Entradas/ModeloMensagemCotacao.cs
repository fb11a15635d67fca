/*
 * Selects the WhatsApp message template for purchase quotations as a Selecao setting, forwarding
 * the chosen reference, its description and a fixed setting description to the base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class ModeloMensagemCotacao : Selecao
    {
        public ModeloMensagemCotacao(string referencia, string descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem WhatsApp para cotação de compra")
        {
        }
        public ModeloMensagemCotacao()
        {
        }
    }
}
