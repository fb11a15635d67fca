namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A movement past its date and not yet concluded.
    /// </summary>
    public class Atrasado : SituacaoMovimentacao, IPendente
    {
        public Atrasado() : base(3, "Atrasado", "#FF0000", "Atrasar")
        {
        }
    }
}
