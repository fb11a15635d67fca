/*
 * Boolean setting derived from Boleano whose fixed label concerns allowing negative stock balance
 * in an auxiliary sales document.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class PermitirEstoqueNegativoDocumentoAuxiliarVenda : Boleano
    {
        public PermitirEstoqueNegativoDocumentoAuxiliarVenda(bool valor) : base(valor, "Permitir saldo de estoque negativo em documento auxiliar de venda")
        {
        }

        /// <summary>
        /// Starts the flag at false, so it stays off unless the other constructor receives true.
        /// </summary>
        public PermitirEstoqueNegativoDocumentoAuxiliarVenda() : base(false, "Permitir saldo de estoque negativo em documento auxiliar de venda")
        {
        }
    }
}
