namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A production order whose first stage has started.
    /// </summary>
    public class Iniciado : SituacaoMovimentacao, IPendente
    {
        public Iniciado() : base(21, "Iniciado", "#1E90FF", "Iniciar")
        {
        }
    }
}
