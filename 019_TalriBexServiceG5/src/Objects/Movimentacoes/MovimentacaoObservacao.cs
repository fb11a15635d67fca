/*
 * One typed observation text attached to a fiscal document through MovimentacaoDocumentoFiscalId.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoObservacao
    {
        public int Id { get; set; }
        public TipoObservacao Tipo { get; set; }
        public string Descricao { get; set; }
        public int MovimentacaoDocumentoFiscalId { get; set; }
    }
}
