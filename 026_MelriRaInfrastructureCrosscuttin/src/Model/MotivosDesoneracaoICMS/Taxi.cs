namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 1: Táxi.
    /// </summary>
    public class Taxi : MotivoDesoneracaoICMS
    {
        public Taxi() : base(1, "Táxi")
        {
        }
    }
}
