/*
 * Two solution codes, Sigcb at 1 and Sicob at 2, with matching labels.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.PagamentosRecebimentos
{
    public enum TipoSolucao
    {
        [Description("Sigcb")]
        Sigcb = 1,
        [Description("Sicob")]
        Sicob = 2,
    }
}
