/*
 * Lists a company's lines of business with explicit codes from 0 to 16.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The line of business of a company.
    /// </summary>
    public enum RamoDeAtividade
    {
        Nenhum = 0,
        Posto = 1,
        Restaurante = 2,
        /// <summary>
        /// RESTAURANTE is an alias with the same value as Restaurante (2), so ToString on that
        /// value may return either name.
        /// </summary>
        RESTAURANTE = Restaurante,
        Varejo = 3,
        Atacado = 4,
        Farmacia = 5,
        Academia = 6,
        Ecommerce = 7,
        Comercio = 8,
        Hotel = 9,
        Pet = 10,
        Otica = 11,
        PontosDeVendas = 12,
        Padaria = 13,
        Combustivel = 14,
        RestauranteBalcao = 15,
        Supermercados = 16
    }
}
