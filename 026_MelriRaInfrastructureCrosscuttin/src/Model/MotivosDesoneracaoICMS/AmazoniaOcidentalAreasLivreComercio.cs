namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 6: Utilitários e motocicletas da Amazônia Ocidental e Áreas de Livre Comércio.
    /// </summary>
    public class AmazoniaOcidentalAreasLivreComercio : MotivoDesoneracaoICMS
    {
        public AmazoniaOcidentalAreasLivreComercio() : base(6, "Utilitários e motocicletas da Amazônia Ocidental e Áreas de Livre Comércio")
        {
        }
    }
}
