namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A quote past its validity date.
    /// </summary>
    public class Expirado : SituacaoMovimentacao
    {
        public Expirado() : base(20, "Expirado", "#A9A9A9", "Expirar")
        {
        }
    }
}
