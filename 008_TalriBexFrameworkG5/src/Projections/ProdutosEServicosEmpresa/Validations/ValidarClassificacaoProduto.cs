/*
 * Maps a product's classification onto a new ClassificacaoProduto by setting exactly one flag per
 * call; a null product gets the object back with no flag set.
 */
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServiceG5.Objects.ProdutosEServicos;
using TalriBex.ServiceG5.Types;

namespace TalriBex.FrameworkG5.Projections.ProdutosEServicosEmpresa.Validations
{
    public class ValidarClassificacaoProduto
    {
        public static ClassificacaoProduto ClassificacaoProduto(Produto produto)
        {
            ClassificacaoProduto classificacaoProduto = new ClassificacaoProduto();

            // No setter runs on this path, so the caller receives the instance with only its
            // constructor defaults.
            if (produto == null)
                return classificacaoProduto;

            switch (produto.Classificacao)
            {
                case ClassificacaoDosProdutos.Componente:
                    classificacaoProduto.SetarClassificacaoComponente(true);
                    break;
                case ClassificacaoDosProdutos.Composicao:
                    classificacaoProduto.SetarClassificacaoComposicao(true);
                    break;
                case ClassificacaoDosProdutos.Combustivel:
                    // Fuel splits in two: an ANP type code equal to this literal sets the GLP
                    // flag, and any other code sets the fuel flag. A missing TipoProdutoAnp makes
                    // the null-conditional yield null, which differs from the literal, so it also
                    // sets the fuel flag.
                    if (produto.Combustivel.TipoProdutoAnp?.Codigo != "210203001")
                        classificacaoProduto.SetarClassificacaoCombustivel(true);
                    else
                        classificacaoProduto.SetarClassificacaoGlp(true);
                    break;
                case ClassificacaoDosProdutos.Grade:
                    classificacaoProduto.SetarClassificacaoGrade(true);
                    break;
                case ClassificacaoDosProdutos.ConsumoProprio:
                    classificacaoProduto.SetarClassificacaoConsumoProprio(true);
                    break;
                case ClassificacaoDosProdutos.Medicamento:
                    classificacaoProduto.SetarClassificacaoMedicamento(true);
                    break;
                // Any classification value not listed above is treated as a normal product.
                default:
                    classificacaoProduto.SetarClassificacaoNormal(true);
                    break;
            }

            return classificacaoProduto;
        }
    }
}
