/*
 * Boolean setting derived from Boleano whose label concerns finishing a pre-sale with a consumer
 * customer, excluding credit instalments.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class PermitirPreVendaComClienteConsumidor : Boleano
    {
        public PermitirPreVendaComClienteConsumidor(bool valor) : base(valor, "Permitir finalizar pré-venda com cliente consumidor (Exceto com parcelas à prazo)")
        {
        }
        /// <summary>
        /// Starts the flag at false, so it stays off unless built with true.
        /// </summary>
        public PermitirPreVendaComClienteConsumidor() : base(false, "Permitir finalizar pré-venda com cliente consumidor (Exceto com parcelas à prazo)")
        {
        }
    }
}
