/*
 * Purchase invoice conversion that adds only a sub-series to its base invoice data.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class NotaFiscalCompraConversao : NotaFiscalConversao
    {
        public string SubSerie { get; private set; }

        public void SetarNotaFiscalCompra(string subSerie)
        {
            SubSerie = subSerie;
        }
    }
}
