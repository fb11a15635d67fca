/*
 * Records a person on an item line by id, cadastro type and Nome, pointing back through
 * MovimentacaoItemId.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemPessoa
    {
        public int Id { get; set; }
        public int IdPessoa { get; set; }
        public TipoCadastroDaPessoa Tipo { get; set; }
        public string Nome { get; set; }
        public int MovimentacaoItemId { get; set; }
    }
}
