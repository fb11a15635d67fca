/*
 * Links a ProdutoEServico to a person by their ids. It holds the supplier's own product code, a
 * conversion-factor id, a Cfop kept both as an object and as CfopId, and an active flag.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Objects.Cfops;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class RelacaoProdutoPessoa
    {
        public int Id { get; set; }

        public bool Ativo { get; set; }

        public int ProdutoEServicoId { get; set; }

        public int PessoaId { get; set; }

        public string CodigoProdutoFornecedor { get; set; }

        public int FatorConversaoId { get; set; }

        public Cfop Cfop { get; set; }

        public int CfopId { get; set; }
    }
}
