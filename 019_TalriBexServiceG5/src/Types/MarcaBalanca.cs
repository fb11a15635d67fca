/*
 * Names the supported scale brands, numbered 0 to 4 in declaration order, each with a display name
 * in Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum MarcaBalanca
    {
        [Description("Filizola")]
        Filizola,
        [Description("Alnolor")]
        Alnolor,
        [Description("Urano Top")]
        UranoTop,
        [Description("Urano Maximus e Topmax")]
        UranoMaximusETopmax,
        [Description("Elgin")]
        Elgin
    }
}
