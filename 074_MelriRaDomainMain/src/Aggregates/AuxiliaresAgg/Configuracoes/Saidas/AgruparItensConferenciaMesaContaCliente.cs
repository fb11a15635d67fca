/*
 * Boolean setting for grouping items when the table or customer-account check is printed, built on
 * Boleano with a fixed description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class AgruparItensConferenciaMesaContaCliente : Boleano
    {
        public AgruparItensConferenciaMesaContaCliente(bool valor) : base(valor, "Agrupar itens na impressão da conferência de mesa/conta cliente") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public AgruparItensConferenciaMesaContaCliente() { }
    }
}
