namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 16: Olimpíadas Rio 2016.
    /// </summary>
    public class OlimpiadasRio2016 : MotivoDesoneracaoICMS
    {
        public OlimpiadasRio2016() : base(16, "Olimpíadas Rio 2016")
        {
        }
    }
}
