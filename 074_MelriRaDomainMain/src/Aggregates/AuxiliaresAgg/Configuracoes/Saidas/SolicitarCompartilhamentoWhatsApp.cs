/*
 * Boolean setting derived from Boleano whose label concerns prompting to send NF-e/NFS-e through
 * WhatsApp on completion.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SolicitarCompartilhamentoWhatsApp : Boleano
    {
        public SolicitarCompartilhamentoWhatsApp(bool valor) : base(valor, "Solicitar envio de NF-e/NFS-e pelo WhatsApp ao concluir")
        {
        }
        /// <summary>
        /// Starts the flag at false, so the prompt stays off unless built with true.
        /// </summary>
        public SolicitarCompartilhamentoWhatsApp() : base(false, "Solicitar envio de NF-e/NFS-e pelo WhatsApp ao concluir")
        {
        }
    }
}
