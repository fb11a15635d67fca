/*
 * Builds the text checked for a company product: its internal code, description, unit abbreviation
 * and stock quantity, joined with no separators.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafE2Layout : ChavePafLayout<ProdutoEmpresa>
    {
        public ChavePafE2Layout(ProdutoEmpresa produtoServicoEmpresa)
            : base(produtoServicoEmpresa)
        {
        }

        public override string Layout
        {
            get
            {
                // string.Format with a null argument yields an empty string, so a null code or
                // description adds nothing.
                var codigoDoProduto = string.Format("{0}", Entity.ProdutoServico.CodigoInterno);
                var descricaoDoProduto = string.Format("{0}", Entity.ProdutoServico.Descricao);
                var siglaDoProduto = string.Format("{0}", Entity.ProdutoServico.UnidadeMedida.Sigla);
                // With no stock record this gives "0"; otherwise three decimals in the current
                // culture, so 12.5 becomes "12.500".
                var quantidadeEmEstoqueDoProduto =
                    string.Format("{0}", Entity.Estoque?.Quantidade.ToString("0.000") ?? "0");
                // For example, code "123", description "ARROZ", unit "KG" and stock 12.5 give
                // "123ARROZKG12.500".
                return codigoDoProduto + descricaoDoProduto + siglaDoProduto + quantidadeEmEstoqueDoProduto;
            }
        }
    }
}
