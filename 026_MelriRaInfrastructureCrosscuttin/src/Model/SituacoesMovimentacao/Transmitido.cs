namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// An electronic document sent to the tax authority and waiting for its answer.
    /// </summary>
    public class Transmitido : SituacaoMovimentacao
    {
        public Transmitido() : base(11, "Transmitido", "#4169E1", "Transmitir")
        {
        }
    }
}
