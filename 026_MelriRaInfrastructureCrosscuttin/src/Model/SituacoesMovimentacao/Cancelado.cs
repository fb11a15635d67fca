/*
 * Defines the cancelled movement situation, code 4; through IPedidoCompraConcluido it ends a
 * purchase order, so the order can no longer be received.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A cancelled movement.
    /// </summary>
    public class Cancelado : SituacaoMovimentacao, IPedidoCompraConcluido
    {
        public Cancelado() : base(4, "Cancelado", "#808080", "Cancelar")
        {
        }
    }
}
