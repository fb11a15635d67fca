/*
 * Chooses the NCM or NBS classification for a product or service. It falls back to the default of
 * the right kind when the code is not found or is of the wrong kind.
 */
using System.Linq;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class NcmNbsProjection
    {
        public static NCMNBS Morfar(this ProdutoServicoEmpresaConversao produtoServicoEmpresa)
        {
            return ObterNcmNbs(produtoServicoEmpresa.NcmNbs, produtoServicoEmpresa.ProdutoServicoConversao.TipoProdutoEServico.Produto);
        }

        public static NCMNBS ObterNcmNbs(this NcmNbs ncmNbs, bool isProduto)
        {
            // Takes the first entry registered under the number in InformacaoPadrao.NcmsNbs.
            var ncmNbsBuscado = InformacaoPadrao.NcmsNbs[ncmNbs.Numero].FirstOrDefault();

            if (isProduto && ncmNbsBuscado is NBS)
            {
                return InformacaoPadrao.NcmPadrao;
            }
            if (!isProduto && ncmNbsBuscado is NCM)
            {
                return InformacaoPadrao.NbsPadrao;
            }

            // For example, a service whose number finds nothing gets NbsPadrao. The cast gives
            // both branches of the conditional the common NCMNBS type.
            return ncmNbsBuscado ?? (isProduto ? InformacaoPadrao.NcmPadrao : (NCMNBS)InformacaoPadrao.NbsPadrao);
        }
    }
}
