/*
 * Maps a ClassificacaoProdutoServico value to a ClassificacaoProduto whose flags describe the
 * product kind, with services getting an object on which no setter is called.
 */
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.ProdutosEServicosEmpresa.Validations
{
    public class ValidarClassificacaoProduto
    {
        public static ClassificacaoProduto ClassificacaoProduto(ClassificacaoProdutoServico classificacaoProdutoServico)
        {
            var proClassificacaoProduto = new ClassificacaoProduto();

            // This early return keeps Servico away from the switch, where the default branch would
            // otherwise mark it Normal.
            if (classificacaoProdutoServico == ClassificacaoProdutoServico.Servico)
                return proClassificacaoProduto;
            switch (classificacaoProdutoServico)
            {
                case ClassificacaoProdutoServico.Componente:
                    proClassificacaoProduto.SetarClassificacaoComponente(true);
                    break;
                case ClassificacaoProdutoServico.Composicao:
                    proClassificacaoProduto.SetarClassificacaoComposicao(true);
                    break;
                case ClassificacaoProdutoServico.Grade:
                    proClassificacaoProduto.SetarClassificacaoGrade(true);
                    break;
                case ClassificacaoProdutoServico.ConsumoProprio:
                    proClassificacaoProduto.SetarClassificacaoConsumoProprio(true);
                    break;
                // Every classification without its own case, for example Mercadoria, is marked
                // Normal.
                default:
                    proClassificacaoProduto.SetarClassificacaoNormal(true);
                    break;
            }

            return proClassificacaoProduto;
        }
    }
}
