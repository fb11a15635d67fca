/*
 * Data record for one electronic address string owned by the row that PessoaId names, tagged by a
 * Tipo and a Funcao from the Types namespace.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class EnderecoEletronico
    {
        public int Id { get; set; }

        public TalriBex.ServiceG5.Types.EnderecoEletronico Tipo { get; set; }

        public string Endereco { get; set; }

        public FuncaoEnderecoEletronico Funcao { get; set; }

        public int PessoaId { get; set; }
    }
}
