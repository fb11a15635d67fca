namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A purchase order whose goods were received.
    /// </summary>
    public class Recebido : SituacaoMovimentacao, IPedidoCompraConcluido
    {
        public Recebido() : base(9, "Recebido", "#008080", "Receber")
        {
        }
    }
}
