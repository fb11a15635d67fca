/*
 * Boolean setting derived from Boleano whose label concerns prompting to print item images when
 * printing a stock movement.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SolicitarImpressaoImagensItensMovimentacao : Boleano
    {
        public SolicitarImpressaoImagensItensMovimentacao(bool valor) : base(valor, "Solicitar impressão das imagens dos itens ao imprimir movimentação")
        {
        }
        /// <summary>
        /// Starts the flag at false, so the prompt stays off unless the other constructor receives
        /// true.
        /// </summary>
        public SolicitarImpressaoImagensItensMovimentacao() : base(false, "Solicitar impressão das imagens dos itens ao imprimir movimentação")
        {
        }
    }
}
