/*
 * Pairs an outgoing CFOP with an incoming one. Only CfopEntrada is marked Editable.
 */
using TalriBex.Framework.Attributes;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class RelacaoCfopConversao
    {
        [Length(80)]
        public int CfopSaida { get; set; }

        [Editable]
        [Length(80)]
        public int CfopEntrada { get; set; }
    }
}
