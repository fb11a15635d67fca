/*
 * Gender options with Nenhum at 0, so the default value means none.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Pessoa
{
    public enum TipoGenero
    {
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Masculino")]
        Masculino = 1,
        [Description("Feminino")]
        Feminino = 2,
    }
}
