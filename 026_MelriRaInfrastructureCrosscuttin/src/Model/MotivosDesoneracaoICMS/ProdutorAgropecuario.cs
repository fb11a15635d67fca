namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 3: Produtor agropecuário.
    /// </summary>
    public class ProdutorAgropecuario : MotivoDesoneracaoICMS
    {
        public ProdutorAgropecuario() : base(3, "Produtor agropecuário")
        {
        }
    }
}
