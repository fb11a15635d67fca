namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The status of a listing on Shopee.
    /// </summary>
    public enum StatusAnuncioShopee
    {
        Ativo = 0,
        Pausado = 1,
        Inativo = 2,
        NAO_INCLUIDO = 3,
        Outros = 4
    }
}
