namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 9: Outros.
    /// </summary>
    public class Outros : MotivoDesoneracaoICMS
    {
        public Outros() : base(9, "Outros")
        {
        }
    }
}
