/*
 * Document conversion type that adds no members to its base class.
 */
using TalriBex.Framework.Models.Movimentacoes.Base;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class DocumentoAuxiliarVendaConversao : DocumentoAuxiliarVendaBaseConversao
    {
        public DocumentoAuxiliarVendaConversao()
        {
        }
    }
}
