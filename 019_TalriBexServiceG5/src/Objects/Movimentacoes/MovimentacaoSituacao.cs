/*
 * Records a SituacaoMovimentacao value for the movimentação given by MovimentacaoId.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoSituacao
    {
        public int Id { get; set; }
        public SituacaoMovimentacao Situacao { get; set; }
        public int MovimentacaoId { get; set; }
    }
}
