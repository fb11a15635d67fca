namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// An electronic document whose use the tax authority denied.
    /// </summary>
    public class Denegado : SituacaoMovimentacao
    {
        public Denegado() : base(7, "Denegado", "#8B0000", "Denegar")
        {
        }
    }
}
