namespace MelriRa.Infrastructure.Crosscutting.Enum.IMendes
{
    /// <summary>
    /// What a company does with a good (resale, own use, ...) as the IMendes service asks for it.
    /// </summary>
    public enum FinalidadeMercadoria
    {
        Revenda = 0,
        ProdutosDeUsoOuConsumo = 1
    }
}
