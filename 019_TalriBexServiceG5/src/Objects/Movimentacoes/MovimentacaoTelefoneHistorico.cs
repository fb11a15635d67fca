/*
 * One phone entry of a MovimentacaoPessoaHistorico: type, number, extension and contact, all text
 * except the type.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoTelefoneHistorico
    {
        public int Id { get; set; }
        public Telefone Tipo { get; set; }
        public string Numero { get; set; }
        public string Ramal { get; set; }
        public string Contato { get; set; }
        public int MovimentacaoPessoaHistoricoId { get; set; }
    }
}
