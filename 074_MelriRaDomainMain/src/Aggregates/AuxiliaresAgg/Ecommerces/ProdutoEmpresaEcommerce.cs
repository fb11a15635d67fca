/*
 * Combines a product with its price, group, subgroup and stock under one ObjectId.
 * ObterProdutoEcommerce turns it into an outgoing e-commerce product. Validar throws on the first
 * missing brand, group or subgroup.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces
{
    public class ProdutoEmpresaEcommerce
    {
        public virtual ObjectId Id { get; protected set; }
        public virtual Produto Produto { get; protected set; }
        public virtual Preco Preco { get; protected set; }
        public virtual Grupo Grupo { get; protected set; }
        public virtual SubGrupo SubGrupo { get; protected set; }
        public virtual Estoque Estoque { get; protected set; }

        public virtual ProdutoEcommerce ObterProdutoEcommerce()
        {
            // The barcode is used when it is not null, otherwise the internal code. Id.ToString()
            // gives the ObjectId as text for the system id.
            return ProdutoEcommerce
                .Criar()
                .ComIdSistema(Id.ToString())
                .ComCodigo(Produto.CodigoBarras ?? Produto.CodigoInterno)
                .ComNome(Produto.Descricao);
        }

        public virtual void Validar()
        {
            // Produto is dereferenced before its brand is tested, so a null Produto ends in a
            // NullReferenceException rather than this message.
            if (HelperObject.IsNull(Produto.Marca))
                throw new System.Exception("Marca não pode ser nula!");

            if (HelperObject.IsNull(Grupo))
                throw new System.Exception("Grupo não pode ser nulo!");

            if (HelperObject.IsNull(SubGrupo))
                throw new System.Exception("SubGrupo não pode ser nulo!");
        }
    }
}
