/*
 * Defines the concluded movement situation, code 2, which implements neither IPendente nor
 * IPedidoCompraConcluido.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A concluded movement.
    /// </summary>
    public class Concluido : SituacaoMovimentacao
    {
        public Concluido() : base(2, "Concluído", "#008000", "Concluir")
        {
        }
    }
}
