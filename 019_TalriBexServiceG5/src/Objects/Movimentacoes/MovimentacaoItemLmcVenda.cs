/*
 * Links an item line to an Abastecimento, held both as an object and as AbastecimentoId.
 */
using TalriBex.ServiceG5.Objects.Postos;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemLmcVenda
    {
        public int Id { get; set; }
        public Abastecimento Abastecimento { get; set; }
        public int AbastecimentoId { get; set; }
        public int MovimentacaoItemId { get; set; }
    }
}
