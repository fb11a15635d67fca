/*
 * Takes a snapshot of a product or service for history use. The constructor copies the id,
 * barcode, description and NCM from a ProdutoServico. It sets the product-or-service type from the
 * item's Produto flag.
 */
using TalriBex.Framework.Models.Enums;
using TalriBex.ServiceRalnora.Objects.Estoques;
using ProdutoEServicoEmpresa = TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class ItemHistorico
    {
        public ItemHistorico(ProdutoServico produtoEServico)
        {
            // Any item whose Produto flag is false is recorded as Servico; there is no third
            // outcome.
            TipoProdutoOuServico = produtoEServico.TipoProdutoServico.Produto
                ? ProdutoEServicoEmpresa.TipoProdutoOuServico.Produto
                : ProdutoEServicoEmpresa.TipoProdutoOuServico.Servico;
            IdProdutoServico = produtoEServico.Id;
            CodigoBarra = produtoEServico.CodigoBarra;
            Descricao = produtoEServico.Descricao;
            // A null NCM is replaced with an empty string, so CodigoNcm is never null. The barcode
            // and description are copied as they are and may be null.
            CodigoNcm = produtoEServico.Ncm ?? string.Empty;
        }

        public ProdutoEServicoEmpresa.TipoProdutoOuServico TipoProdutoOuServico { get; }

        public int IdProdutoServico { get; }

        public string CodigoBarra { get; }

        public string Descricao { get; }

        public string CodigoNcm { get; }
    }
}
