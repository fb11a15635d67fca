namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// An electronic document the tax authority authorised.
    /// </summary>
    public class Autorizado : SituacaoMovimentacao
    {
        public Autorizado() : base(13, "Autorizado", "#228B22", "Autorizar")
        {
        }
    }
}
