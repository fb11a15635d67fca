/*
 * Two plan kinds whose Description attributes hold the letters R and D.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoPlanoConta
    {
        [Description("R")]
        Receita = 0,

        [Description("D")]
        Despesa = 1,
    }
}
