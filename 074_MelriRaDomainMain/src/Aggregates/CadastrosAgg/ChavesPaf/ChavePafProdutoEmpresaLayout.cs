/*
 * Builds the checked text for a company product or service from its NCM/NBS code. Only for a
 * ProdutoEmpresa, the substitution-tax specifier code is then appended.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf
{
    public class ChavePafProdutoEmpresaLayout : ChavePafLayout<ProdutoServicoEmpresa>
    {
        public ChavePafProdutoEmpresaLayout(ProdutoServicoEmpresa entity)
            : base(entity)
        {
        }

        public override string Layout
        {
            get
            {
                // This explicit cast to string fails at run time if Codigo holds a value of
                // another type.
                var ncm = (string) Entity.NcmNbs.Codigo;

                // The as cast yields null for any other ProdutoServicoEmpresa subtype, and in that
                // case only the NCM code is returned.
                var produtoEmpresa = (Entity as ProdutoEmpresa);
                if (produtoEmpresa != null)
                {
                    // The specifier code first has its formatting stripped by RemoverFormatacao.
                    // It is then passed to FormatarAlfanumericoPafEcf with 7 and false.
                    var valorDoProduto =
                        Formatos.FormatarAlfanumericoPafEcf(
                            Formatos.RemoverFormatacao(produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria, false),
                            7, false);
                    return ncm + valorDoProduto;
                }
                return ncm;
            }
        }
    }
}
