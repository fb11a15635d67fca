/*
 * Groups mobile settings: an artistic cover charge, two on/off options and a WhatsApp message
 * text. Each starts at 0, false or empty.
 */
namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class ConfiguracaoMobileDto
    {
        #region Propriedades
        public decimal ValorCouvertArtistico { get; set; } = 0;
        public bool MontarComposicaoAutomaticamente { get; set; } = false;
        public bool SolicitarImpressaoImagensAnexasDavOs { get; set; } = false;
        public string MensagemWhatsApp { get; set; } = string.Empty;
        #endregion
    }
}
