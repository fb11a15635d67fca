namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 2: Deficiente físico.
    /// </summary>
    public class DeficienteFisico : MotivoDesoneracaoICMS
    {
        public DeficienteFisico() : base(2, "Deficiente físico")
        {
        }
    }
}
