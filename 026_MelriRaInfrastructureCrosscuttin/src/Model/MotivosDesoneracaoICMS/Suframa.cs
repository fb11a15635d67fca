namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 7: SUFRAMA.
    /// </summary>
    public class Suframa : MotivoDesoneracaoICMS
    {
        public Suframa() : base(7, "SUFRAMA")
        {
        }
    }
}
