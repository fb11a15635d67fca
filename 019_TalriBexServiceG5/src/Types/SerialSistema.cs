/*
 * Three system kinds, each tagged with a single-letter Description code.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SerialSistema
    {
        [Description("A")]
        Administrador,
        [Description("G")]
        Gerencial,
        [Description("D")]
        Comercial
    }
}
