namespace MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile
{
    /// <summary>
    /// What a mobile device prints for a document.
    /// </summary>
    public class Impressao
    {
    }
}
