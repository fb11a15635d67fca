/*
 * Pairs a file name with raw image bytes; both start empty rather than null.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce
{
    [NullGuard(ValidationFlags.Properties)]
    public class ImagemEcommerceDto
    {
        public string FileName { get; set; } = string.Empty;
        public byte[] Image { get; set; } = new byte[0];
    }
}
