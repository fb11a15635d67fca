namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 10: Deficiente condutor.
    /// </summary>
    public class DeficienteCondutor : MotivoDesoneracaoICMS
    {
        public DeficienteCondutor() : base(10, "Deficiente condutor")
        {
        }
    }
}
