/*
 * Six phone kinds valued 0 to 5, with Principal as 0 and therefore the default; the Descriptions
 * repeat the names.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Telefone
    {
        [Description("Principal")]
        Principal,
        [Description("Residencial")]
        Residencial,
        [Description("Celular")]
        Celular,
        [Description("Comercial")]
        Comercial,
        [Description("Fax")]
        Fax,
        [Description("Outro")]
        Outro
    }
}
