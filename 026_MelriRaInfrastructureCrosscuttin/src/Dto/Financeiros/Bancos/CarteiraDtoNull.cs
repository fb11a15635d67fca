namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// No portfolio.
    /// </summary>
    public class CarteiraDtoNull : CarteiraDto
    {
    }
}
