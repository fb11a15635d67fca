/*
 * Lists the input mask kinds, numbered 1 to 5, each with a Description holding its Portuguese
 * display label; no member has value zero, so the type's default matches none.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.CampoPersonalizado
{
    public enum TipoMascara
    {
        [Description("Data/Hora")]
        DataHora = 1,
        [Description("Texto")]
        Texto = 2,
        [Description("Inteiro")]
        Inteiro = 3,
        [Description("Numérico")]
        Numerico = 4,
        [Description("Código de barras")]
        CodigoBarra = 5,
    }
}
