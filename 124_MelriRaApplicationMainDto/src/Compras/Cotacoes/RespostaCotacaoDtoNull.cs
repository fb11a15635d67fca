namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    /// <summary>
    /// No answer: what a supplier who has not answered holds.
    /// </summary>
    public class RespostaCotacaoDtoNull : RespostaCotacaoDto
    {
    }
}
