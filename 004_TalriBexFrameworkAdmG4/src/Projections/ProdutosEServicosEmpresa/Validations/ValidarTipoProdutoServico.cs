/*
 * Sets the service type on a new TipoProdutoEServico for the Servico classification and the
 * product type for any other value, so exactly one setter is called.
 */
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.ProdutosEServicosEmpresa.Validations
{
    public class ValidarTipoProdutoServico
    {
        public static TipoProdutoEServico TipoProdutoEServico(ClassificacaoProdutoServico classificacaoProdutoServico)
        {
            var tipoProdutoEServico = new TipoProdutoEServico();
            if (classificacaoProdutoServico == ClassificacaoProdutoServico.Servico)
                tipoProdutoEServico.SetarTipoServico(true);
            else
                tipoProdutoEServico.SetarTipoProduto(true);
            return tipoProdutoEServico;
        }
    }

}
