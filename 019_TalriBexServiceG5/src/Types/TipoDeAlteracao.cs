/*
 * Three change kinds, each tagged with a one-letter Description code.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeAlteracao
    {
        [Description("A")]
        Alteracao,
        [Description("E")]
        Exclusao,
        [Description("I")]
        Inclusao
    }
}
