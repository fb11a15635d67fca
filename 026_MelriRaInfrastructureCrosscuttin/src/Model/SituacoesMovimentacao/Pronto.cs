namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A service order or auxiliary document ready to be delivered.
    /// </summary>
    public class Pronto : SituacaoMovimentacao, IPendente
    {
        public Pronto() : base(18, "Pronto", "#9ACD32", "Aprontar")
        {
        }
    }
}
