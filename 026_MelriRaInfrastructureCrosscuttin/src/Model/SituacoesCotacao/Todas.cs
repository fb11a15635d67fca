namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// Every situation, as the lists' filter offers it.
    /// </summary>
    public class Todas : SituacaoCotacao
    {
        public Todas() : base(0, "Todas", "#000000", "")
        {
        }
    }
}
