/*
 * Import intermediation types, numbered 1 to 3 with Portuguese labels. The value 0, the default,
 * names no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoImportacaoIntermediacao
    {
        [Description("Importação por conta própria")]
        ImportacaoPorContaPropria = 1,
        [Description("Importação por conta e ordem")]
        ImportacaoPorContaEOrdem = 2,
        [Description("Importação por encomenda")]
        ImportacaoPorEncomenda = 3,
    }
}
