namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 90: Solicitado pelo Fisco.
    /// </summary>
    public class SolicitadoPeloFisco : MotivoDesoneracaoICMS
    {
        public SolicitadoPeloFisco() : base(90, "Solicitado pelo Fisco")
        {
        }
    }
}
