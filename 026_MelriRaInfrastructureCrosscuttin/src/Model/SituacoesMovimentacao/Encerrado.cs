namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A closed electronic manifest (MDF-e).
    /// </summary>
    public class Encerrado : SituacaoMovimentacao
    {
        public Encerrado() : base(17, "Encerrado", "#2F4F4F", "Encerrar")
        {
        }
    }
}
