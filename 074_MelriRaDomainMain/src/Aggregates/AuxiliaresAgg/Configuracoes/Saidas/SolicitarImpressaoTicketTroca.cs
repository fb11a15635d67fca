/*
 * Boolean setting derived from Boleano whose label concerns prompting for an exchange ticket with
 * NFC-e, SAT, MF-e and sales records.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SolicitarImpressaoTicketTroca : Boleano
    {
        public SolicitarImpressaoTicketTroca(bool valor) : base(valor, "Solicitar impressão do ticket de troca (NFC-e, SAT, MF-e e Registro de venda)")
        {
        }
        /// <summary>
        /// Starts the flag at false, so the prompt stays off unless built with true.
        /// </summary>
        public SolicitarImpressaoTicketTroca() : base(false, "Solicitar impressão do ticket de troca (NFC-e, SAT, MF-e e Registro de venda)")
        {
        }
    }
}
