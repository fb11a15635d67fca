namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 11: Deficiente não condutor.
    /// </summary>
    public class DeficienteNaoCondutor : MotivoDesoneracaoICMS
    {
        public DeficienteNaoCondutor() : base(11, "Deficiente não condutor")
        {
        }
    }
}
