namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood
{
    /// <summary>
    /// The application's own credentials on the marketplace, one pair for restaurants and one for
    /// markets. They are settings (ApiIfood.ClientId.Restaurante, ApiIfood.ClientSecret.Restaurante,
    /// ApiIfood.ClientId.Mercado, ApiIfood.ClientSecret.Mercado), not part of the source.
    /// </summary>
    public static class Constantes
    {
        public static string GetClientId(bool isRestaurante)
        {
            return ConfiguracaoApiExterna.ObterValor("ApiIfood.ClientId." + Segmento(isRestaurante));
        }

        public static string GetClientSecret(bool isRestaurante)
        {
            return ConfiguracaoApiExterna.ObterValor("ApiIfood.ClientSecret." + Segmento(isRestaurante));
        }

        private static string Segmento(bool isRestaurante)
        {
            return isRestaurante ? "Restaurante" : "Mercado";
        }
    }
}
