/*
 * Codes credit appropriation as direct (1) or proportional apportionment (2). Nenhum is -1 and has
 * no Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeMetodoDeApropriacaoDeCreditosEfdContribuicao
    {
        [Description("Método de apropriação direta")]
        Direta = 1,
        [Description("Método de rateio proporcional (Receita bruta)")]
        RateioProporcional = 2,
        Nenhum = -1
    }
}
