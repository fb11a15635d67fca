/*
 * Holds a numbering counter: its kind, an Ativo flag, a long Valor and the nota fiscal model and
 * series it applies to, as object and id.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoNumeracao
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public NumeroMovimentacao TipoNumeroMovimentacao { get; set; }
        public long Valor { get; set; }
        public MovimentacaoNumeracaoNotaFiscal MovimentacaoNumeracaoNotaFiscal { get; set; }
        public int MovimentacaoNumeracaoNfId { get; set; }
    }
}
