namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// An approved order or quote, still open.
    /// </summary>
    public class Aprovado : SituacaoMovimentacao, IPendente
    {
        public Aprovado() : base(8, "Aprovado", "#0000FF", "Aprovar")
        {
        }
    }
}
