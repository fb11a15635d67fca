/*
 * Captures a product or service's identifying data when it is built; getter-only properties mean
 * later changes to the source ProdutoServico are not reflected here.
 */
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;


using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class ItemHistorico
    {
        public ItemHistorico(ProdutoServico produtoServico){
            // The Servico flag decides the type: true yields Servico, false yields Produto.
            TipoProdutoOuServico = produtoServico.TipoProdutoEServico.Servico ? TipoProdutoOuServico.Servico : TipoProdutoOuServico.Produto;
            IdProdutoServico = produtoServico.Id;
            CodigoBarra = produtoServico.CodigoDeBarras;
            // Descricao takes the product's Nome.
            Descricao = produtoServico.Nome;
            CodigoNcm = produtoServico.Ncm;
            Cest = produtoServico.Cest;
        }

        public TipoProdutoOuServico TipoProdutoOuServico { get; }
        public int IdProdutoServico { get; }
        public string CodigoBarra { get; }
        public string Descricao { get; }
        public string CodigoNcm { get; }
        public string Cest { get; }
    }
}
