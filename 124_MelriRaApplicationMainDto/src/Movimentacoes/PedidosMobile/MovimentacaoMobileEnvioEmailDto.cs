/*
 * A plain class with no DataContract attributes, holding an id, an email and an image flag.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    public class MovimentacaoMobileEnvioEmailDto
    {
        public string Id { get; set; } = string.Empty;
        public string Email { get; set; } = string.Empty;
        public bool ImprimirImagensAnexas { get; set; }
    }
}
