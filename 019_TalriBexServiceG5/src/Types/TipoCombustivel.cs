/*
 * Seventeen fuel kinds valued 0 to 16 purely by position, each with an accented Portuguese
 * Description; Alcool is 0 and the default. Because no value is explicit, inserting or reordering
 * a member changes the number of every member after it; for example, Diesel is 2 only because it
 * is the third entry.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoCombustivel
    {
        [Description("Álcool")]
        Alcool,
        [Description("Gasolina")]
        Gasolina,
        [Description("Diesel")]
        Diesel,
        [Description("Gasogênio")]
        Gasogenio,
        [Description("Gás Metano")]
        GasMetano,
        [Description("Elétrico Fonte Interna")]
        EletricoFonteInterna,
        [Description("Elétrico Fonte Externa")]
        EletricoFonteExterna,
        [Description("Gasolina/Gás natural combustível")]
        GasolinaGasNaturalCombustivel,
        [Description("Álcool/Gás natural combustível")]
        AlcoolGasNaturalCombustivel,
        [Description("Diesel/Gás natural combustível")]
        DieselGasNaturalCombustivel,
        [Description("Gasolina/Gás natural veicular")]
        GasolinaGasNaturalVeicular,
        [Description("Álcool/Gás natural veicular")]
        AlcoolGasNaturalVeicular,
        [Description("Diesel/Gás natural veicular")]
        DieselGasNaturalVeicular,
        [Description("Gás natural veicular")]
        GasNaturalVeicular,
        [Description("Gasolina/Álcool")]
        GasolinaAlcool,
        [Description("Gasolina/Álcool/Gás natural")]
        GasolinaAlcoolGasNatural,
        /// <summary>
        /// GasolinaEletrico is 16; appending members after it keeps existing numbers.
        /// </summary>
        [Description("Gasolina/Elétrico")]
        GasolinaEletrico
    }
}
