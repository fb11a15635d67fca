/*
 * Payable and receivable states valued 0 to 6, plus aliases that reuse those values. Three aliases
 * equal Quitados (2), so EfetivadoRecebidoPago, PagarReceberBaixado and PagarReceberLiquidado
 * cannot be told apart at runtime.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoPagarReceber
    {
        [Description("Atrasada")]
        Atrasados,
        [Description("Pendente")]
        Pendentes,
        [Description("Quitada")]
        Quitados,
        [Description("Estornada")]
        Estornados,
        [Description("Todas")]
        Todas,
        [Description("Cancelados")]
        Cancelados,
        [Description("Aguardando")]
        Aguardando,
        Cancelado = Cancelados,
        EfetivadoRecebidoPago = Quitados,
        PagarReceberAberto = Pendentes,
        PagarReceberBaixado = Quitados,
        PagarReceberEstornado = Estornados,
        PagarReceberLiquidado = Quitados
    }
}
