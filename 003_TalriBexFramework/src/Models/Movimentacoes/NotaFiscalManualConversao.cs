/*
 * Manual invoice conversion type with no members of its own beyond its base class.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class NotaFiscalManualConversao : DocumentoFiscalConversao
    {
        public NotaFiscalManualConversao()
        {
           
        }
    }
}
