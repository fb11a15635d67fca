namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A movement waiting to be concluded, the situation a new one starts in.
    /// </summary>
    public class Aguardando : SituacaoMovimentacao, IPendente
    {
        public Aguardando() : base(1, "Aguardando", "#FF8C00", "Aguardar")
        {
        }
    }
}
