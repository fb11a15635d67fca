/*
 * Extends Persistent<T>, which receives the main identifier and the object, with three more
 * integer identifiers. They are named for the product-or-service, product and company-product
 * records, and are assigned only in this constructor.
 */
namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Persistents
{
    public class PersistentProdutoServicoEmpresa<T> : Persistent<T>
    {
        public PersistentProdutoServicoEmpresa(int identificador, int identificadorProdutoServico, int identificadorProduto,
                                                     int identificadorProdutoEmpresa, T obj) : base(identificador, obj)
        {
            IdentificadorProdutoServico = identificadorProdutoServico;
            IdentificadorProduto = identificadorProduto;
            IdentificadorProdutoEmpresa = identificadorProdutoEmpresa;
        }

        public int IdentificadorProdutoServico { get; private set; }
        public int IdentificadorProduto { get; private set; }
        public int IdentificadorProdutoEmpresa { get; private set; }
    }
}
