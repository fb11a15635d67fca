/*
 * Fuel types 0 to 16 without gaps, with Alcool at 0 as the default. Mixed fuels follow the single
 * ones: 7 to 9 and 10 to 12 pair gasoline, alcohol and diesel with a natural-gas variant.
 */
namespace TalriBex.Framework.Models.Enums.Objetos
{
    public enum TipoCombustivel
    {
        Alcool = 0,
        Gasolina = 1,
        Diesel = 2,
        Gasogenio = 3,
        GasMetano = 4,
        EletricoFonteInterna = 5,
        EletricoFonteExterna = 6,
        GasolinaGasNaturalCombustivel = 7,
        AlcoolGasNaturalCombustivel = 8,
        DieselGasNaturalCombustivel = 9,
        GasolinaGasNaturalVeicular = 10,
        AlcoolGasNaturalVeicular = 11,
        DieselGasNaturalVeicular = 12,
        GasNaturalVeicular = 13,
        GasolinaAlcool = 14,
        GasolinaAlcoolGasNatural = 15,
        GasolinaEletrico = 16,
    }
}
