namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A movement not yet concluded (code 1), the situation the callers test by that code.
    /// </summary>
    public class Pendente : SituacaoMovimentacao, IPendente
    {
        public Pendente() : base(1, "Pendente")
        {
        }
    }
}
