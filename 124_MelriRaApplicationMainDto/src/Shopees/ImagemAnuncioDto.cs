namespace MelriRa.Application.Main.Dto.Shopees
{
    /// <summary>
    /// Imagem de anúncio da plataforma Shopee
    /// </summary>
    public class ImagemAnuncioDto
    {
        /// <summary>
        /// Url da imagem
        /// </summary>
        public string Url { get; set; } = string.Empty;

        /// <summary>
        /// Id da imagem
        /// </summary>
        public string Id { get; set; } = string.Empty;
    }
}
