/*
 * Text configuration setting that hands its string and a fixed display label to Texto; the empty
 * constructor passes neither.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class MensagemWhatsApp: Texto
    {
        public MensagemWhatsApp(string valor)
            : base(valor, "Mensagem inicial para WhatsApp")
        {
        }

        public MensagemWhatsApp()
        {
        }
    }
}
