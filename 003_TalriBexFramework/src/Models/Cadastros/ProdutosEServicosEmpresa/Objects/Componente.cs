/*
 * Builds one component of a product composition. It looks up the product id in the
 * InformacaoPropriedade cache and copies that entry's ObjectId and description, together with the
 * given quantity.
 */
using System.Linq;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class ComponenteNull : Componente
    {
        public ComponenteNull() : base(0, decimal.Zero) { }
    }
    public class Componente
    {
        public Componente(int idProduto, decimal quantidade)
        {
            // SingleOrDefault throws if more than one entry has this id. With no entry, the early
            // return leaves the reference and description null and the quantity 0, even when a
            // quantity was passed.
            var produtoServicoEmpresa = InformacaoPropriedade.ProdutosServicosEmpresa[idProduto].SingleOrDefault();

            if (produtoServicoEmpresa == null)
                return;

            ProdutoReferencia = produtoServicoEmpresa.ObjectIdProdutoServico;
            ProdutoDescricao = produtoServicoEmpresa.DescricaoProdutoServico;
            Quantidade = quantidade;
        }

        public string ProdutoReferencia { get; }
        public string ProdutoDescricao { get; }
        public decimal Quantidade { get; }
    }
}
