/*
 * One promotion line for a ProdutoEServicoEmpresa, linked to its Promocao by PromocaoId. The
 * promotional price, stock price and percentage are stored separately, and none is derived from
 * another here.
 */
using TalriBex.ServiceG5.Objects.Promocoes;

namespace TalriBex.ServiceG5.Objects.Promocoes
{
    public class PromocaoItem
    {
        public int Id { get; set; }

        public decimal PrecoPromocional { get; set; }

        public decimal PrecoEstoque { get; set; }

        public decimal Percentual { get; set; }

        public int ProdutoEServicoEmpresaId { get; set; }

        public int PromocaoId { get; set; }
    }
}
