/*
 * Per-company data for the ProdutoEServico named by ProdutoEServicoId: sale, cost and average-cost
 * prices, a discount limit, a sellable flag and NumeroFci. It also holds ProdutoEmpresa and
 * ServicoEmpresa parts, each as an object and an id, plus two index ids for calculating the sale
 * and cost prices.
 */
using TalriBex.ServiceG5.Objects.ProdutosEServicos;

namespace TalriBex.ServiceG5.Objects.ProdutosEServicos
{
    public class ProdutoEServicoEmpresa
    {
        public int Id { get; set; }

        public decimal PrecoVenda { get; set; }

        public bool Vendavel { get; set; }

        public decimal PrecoCusto { get; set; }

        public decimal PrecoCustoMedio { get; set; }

        public decimal LimiteDesconto { get; set; }

        public string NumeroFci { get; set; }

        public ProdutoEmpresa ProdutoEmpresa { get; set; }

        public int ProdutoEmpresaId { get; set; }

        public ServicoEmpresa ServicoEmpresa { get; set; }

        public int ServicoEmpresaId { get; set; }

        public int IndiceCalcularPrecoVendaId { get; set; }

        public int IndiceCalcularPrecoCustoId { get; set; }

        public int ProdutoEServicoId { get; set; }
    }
}
