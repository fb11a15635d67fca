namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// An order or service delivered to the customer.
    /// </summary>
    public class Entregue : SituacaoMovimentacao
    {
        public Entregue() : base(5, "Entregue", "#006400", "Entregar")
        {
        }
    }
}
