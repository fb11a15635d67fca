namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 12: Órgão de fomento e desenvolvimento agropecuário.
    /// </summary>
    public class OrgaoFomentoDesenvolvimentoAgropecuario : MotivoDesoneracaoICMS
    {
        public OrgaoFomentoDesenvolvimentoAgropecuario() : base(12, "Órgão de fomento e desenvolvimento agropecuário")
        {
        }
    }
}
