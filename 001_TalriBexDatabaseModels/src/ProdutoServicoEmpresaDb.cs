/*
 * Read-only record that links a product or service to a company. It carries three integer
 * identifiers (product-service, product, product-company) alongside the BaseDb keys, plus object
 * ids for the product-service, its price and its stock. It also holds the description, the Iat and
 * Ippt texts, an accounting code, a municipal taxation reference, an integer ANP code and a
 * decimal GLP percentage.
 */
namespace TalriBex.Database.Models
{
    public class ProdutoServicoEmpresaDb : BaseDb
    {
        public ProdutoServicoEmpresaDb()
        {
        }

        /// <summary>
        /// There are fifteen positional arguments. The four integer identifiers and several of the
        /// strings share types, so the compiler will not catch two that are swapped; objectIdPreco
        /// comes before objectIdEstoque, although the properties list them the other way round.
        /// </summary>
        public ProdutoServicoEmpresaDb(string objectId, int identificador, int identificadorProdutoServico, int identificadorProduto, int identificadorProdutoEmpresa, string objectIdProdutoServico, 
            string descricaoProdutoServico, string objectIdPreco, string objectIdEstoque, 
            string iat, string ippt, string codigoContabil, string tributacaoMunicipalRefencia,
            int codigoAnp, decimal percentualGlp) : base(objectId, identificador)
        {
            IdentificadorProdutoServico = identificadorProdutoServico;
            IdentificadorProduto = identificadorProduto;
            IdentificadorProdutoEmpresa = identificadorProdutoEmpresa;
            ObjectIdProdutoServico = objectIdProdutoServico;
            DescricaoProdutoServico = descricaoProdutoServico;
            ObjectIdPreco = objectIdPreco;
            ObjectIdEstoque = objectIdEstoque;
            Iat = iat;
            Ippt = ippt;
            CodigoContabil = codigoContabil;
            TributacaoMunicipalRefencia = tributacaoMunicipalRefencia;
            CodigoAnp = codigoAnp;
            PercentualGlp = percentualGlp;
        }

        public int IdentificadorProdutoServico { get; }
        public int IdentificadorProduto { get; }
        public int IdentificadorProdutoEmpresa { get; }
        public string ObjectIdProdutoServico { get; }
        public string ObjectIdEstoque { get; }
        public string DescricaoProdutoServico { get; }
        public string ObjectIdPreco { get; }
        public string Iat { get; }
        public string Ippt { get; }
        public string CodigoContabil { get; }
        public string TributacaoMunicipalRefencia { get; }
        public int CodigoAnp { get; }
        public decimal PercentualGlp { get; }
    }
}
