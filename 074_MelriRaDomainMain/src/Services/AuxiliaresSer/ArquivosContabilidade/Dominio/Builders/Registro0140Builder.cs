/*
 * Produces the Registro0140 stock-balance record for one company product. ComProdutoEmpresa sets
 * the product and returns a new builder carrying it. CriarRegistro0140 on that builder reads stock
 * quantity and sale price from the product. It takes the closing date from the shared
 * ArquivoDominioBuilder instance, whose Parametros must already be set.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0140Builder
    {

        private ProdutoEmpresa produtoEmpresa;

        private Registro0140Builder()
        {

        }

        private Registro0140Builder(
            ProdutoEmpresa produtoempresa)
        {
            ProdutoEmpresa = produtoempresa; ;
        }

        /// <summary>
        /// Returns a fresh builder holding the same product, which is what ComProdutoEmpresa hands
        /// back.
        /// </summary>
        protected virtual Registro0140Builder Build()
        {
            return new Registro0140Builder(
                produtoEmpresa);
        }

        public static Registro0140Builder Criar()
        {
            return new Registro0140Builder();
        }


        public virtual Registro0140Builder ComProdutoEmpresa(
            ProdutoEmpresa produtoempresa)
        {
            ProdutoEmpresa = produtoempresa;
            return this.Build();
        }



        public virtual ProdutoEmpresa ProdutoEmpresa
        {
            get
            {
                return this.produtoEmpresa;
            }
            protected set
            {
                this.produtoEmpresa = value;
            }
        }



        public virtual IEnumerable<Registro0140> CriarRegistro0140()
        {

            // With no product there is no record: the result is an empty sequence rather than
            // null, so callers can enumerate it without a check.
            if (ProdutoEmpresa.IsNull())
            {
                return Enumerable.Empty<Registro0140>();
            }
        
            // A single record dated at the file's final date; its final value is quantity times
            // unit sale price, e.g. 4 units at 2.50 give 10.00.
            return new List<Registro0140>
{
Registro0140.Criar().ComDataSaldo(ArquivoDominioBuilder.GetInstance().Parametros.DataFinal)
.ComQuantidadeFinal(ProdutoEmpresa.Estoque.Quantidade)
.ComValorUnitario(ProdutoEmpresa.Preco.Venda.Valor)
.ComValorFinal(ProdutoEmpresa.Estoque.Quantidade * ProdutoEmpresa.Preco.Venda.Valor)

            };

        }

    }

}
