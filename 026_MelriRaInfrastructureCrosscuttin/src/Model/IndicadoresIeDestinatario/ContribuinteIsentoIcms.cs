namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario
{
    /// <summary>
    /// Contribuinte isento de inscrição no cadastro de contribuintes do ICMS (code 2).
    /// </summary>
    public class ContribuinteIsentoIcms : IndicadorIeDestinatario
    {
        public ContribuinteIsentoIcms() : base(2, "Contribuinte isento de inscrição no cadastro de contribuintes do ICMS")
        {
        }
    }
}
