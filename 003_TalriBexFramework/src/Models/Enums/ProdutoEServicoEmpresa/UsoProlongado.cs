/*
 * Prolonged use flag with Sim 1, Nao 2 and Nulo 3; zero is unnamed.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum UsoProlongado
    {
        [Description("Sim")]
        Sim = 1,
        [Description("Não")]
        Nao = 2,
        [Description("Nulo")]
        Nulo = 3,
    }
}
