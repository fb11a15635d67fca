namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// An electronic document issued in contingency (offline), still to be sent to the tax
    /// authority.
    /// </summary>
    public class Contingencia : SituacaoMovimentacao
    {
        public Contingencia() : base(14, "Contingência", "#DAA520", "Emitir em contingência")
        {
        }
    }
}
