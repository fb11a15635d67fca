/*
 * The Brazilian states and the Federal District as 27 members numbered 0 to 26, each labeled with
 * its full Portuguese name. The number is only the member's position in this list, and Acre, at 0,
 * is the default value.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum UnidadeFederativa
    {
        [Description("Acre")]
        Acre = 0,
        [Description("Alagoas")]
        Alagoas = 1,
        [Description("Amapá")]
        Amapa = 2,
        [Description("Amazonas")]
        Amazonas = 3,
        [Description("Bahia")]
        Bahia = 4,
        [Description("Ceará")]
        Ceara = 5,
        [Description("Distrito Federal")]
        DistritoFederal = 6,
        [Description("Espírito Santo")]
        EspiritoSanto = 7,
        [Description("Goiás")]
        Goias = 8,
        [Description("Maranhão")]
        Maranhao = 9,
        [Description("Mato Grosso")]
        MatoGrosso = 10,
        [Description("Mato Grosso do Sul")]
        MatoGrossoDoSul = 11,
        [Description("Minas Gerais")]
        MinasGerais = 12,
        /// <summary>
        /// The order here is not strictly alphabetical by label: Paraná (13) comes before Paraíba
        /// (14) and Pará (15). Sorting by value and sorting by name can therefore give different
        /// results.
        /// </summary>
        [Description("Paraná")]
        Parana = 13,
        [Description("Paraíba")]
        Paraiba = 14,
        [Description("Pará")]
        Para = 15,
        [Description("Pernambuco")]
        Pernambuco = 16,
        [Description("Piauí")]
        Piaui = 17,
        [Description("Rio Grande do Norte")]
        RioGrandeDoNorte = 18,
        [Description("Rio Grande do Sul")]
        RioGrandeDoSul = 19,
        [Description("Rio de Janeiro")]
        RioDeJaneiro = 20,
        [Description("Rondônia")]
        Rondonia = 21,
        [Description("Roraima")]
        Roraima = 22,
        [Description("Santa Catarina")]
        SantaCatarina = 23,
        [Description("Sergipe")]
        Sergipe = 24,
        [Description("São Paulo")]
        SaoPaulo = 25,
        [Description("Tocantins")]
        Tocantins = 26,
    }
}
