namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A movement whose goods were returned.
    /// </summary>
    public class Devolvido : SituacaoMovimentacao
    {
        public Devolvido() : base(19, "Devolvido", "#A0522D", "Devolver")
        {
        }
    }
}
