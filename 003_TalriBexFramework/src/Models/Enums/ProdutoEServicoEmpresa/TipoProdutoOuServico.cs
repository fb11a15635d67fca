/*
 * Product or service kinds numbered 1 to 7 without gaps; zero is unnamed.
 */
namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum TipoProdutoOuServico
    {
        Produto = 1,
        Servico = 2,
        Medicamento = 3,
        Composicao = 4,
        Combustivel = 5,
        Glp = 6,
        DerivadoPetroleo = 7,
    }
}
