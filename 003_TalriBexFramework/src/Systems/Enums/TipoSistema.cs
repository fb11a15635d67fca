/*
 * Lists ten system kinds, each with a Description attribute holding display text, for example
 * XmlDfe shown as XML DF-e. Nenhum is first, so default(TipoSistema) is Nenhum.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Systems.Enums
{
    public enum TipoSistema
    {
        [Description("Nenhum")]
        Nenhum,
        [Description("Administrador G4")]
        AdministradorG4,
        [Description("Gerencial G5")]
        GerencialG5,
        [Description("RalnoRa")]
        Ralnora,
        [Description("Nordetra")]
        Nordetra,
        [Description("Small")]
        Small,
        [Description("DBF")]
        Dbf,
        [Description("XML DF-e")]
        XmlDfe,
        [Description("SIC")]
        SIC,
        [Description("NORRONOR")]
        Norronor,
    }
}
