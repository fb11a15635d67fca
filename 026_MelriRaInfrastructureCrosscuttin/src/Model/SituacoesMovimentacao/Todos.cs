namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// Every situation: a filter value for searches, not a situation a movement holds.
    /// </summary>
    public class Todos : SituacaoMovimentacao
    {
        public Todos() : base(99, "Todos", "#000000", "Todos")
        {
        }
    }
}
