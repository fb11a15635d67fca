namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// An electronic document the tax authority rejected; it can be corrected and sent again.
    /// </summary>
    public class Rejeitado : SituacaoMovimentacao, IPendente
    {
        public Rejeitado() : base(6, "Rejeitado", "#B22222", "Rejeitar")
        {
        }
    }
}
