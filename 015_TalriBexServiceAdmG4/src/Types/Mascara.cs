/*
 * Lists the masks a field's value can use, numbered from one, each with a readable Portuguese
 * label in a Description attribute.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum Mascara
    {
        [Description("Data/Hora")]
        DataHora = 1,

        [Description("Texto alfanumérico")]
        Texto = 2,

        [Description("Número inteiro")]
        Inteiro = 3,

        [Description("Número com ponto flutuante/Monetário")]
        Numerico = 4,

        [Description("Código de barras")]
        CodigoBarra = 5,
    }
}
