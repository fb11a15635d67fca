/*
 * Three import modes numbered one to three, each with a Portuguese Description label; zero, the
 * default, matches none.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoIntermedio
    {
        [Description("Importação por conta própria")]
        ImportacaoPorContaPropria = 1,
        [Description("Importação por conta e ordem")]
        ImportacaoPorContaEOrdem = 2,
        [Description("Importação por encomenda")]
        ImportacaoPorEncomenda = 3,
    }
}
