/*
 * Turns a company product-or-service's price history into Registro0135 records for the accounting
 * file. A caller starts from Criar, supplies the product with ComProdutoServicoEmpresa, and reads
 * the records from CriarRegistro0135 on the builder that call returns. That returned builder is a
 * new instance carrying the same product, not the original one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0135Builder
    {

        private ProdutoServicoEmpresa produtoServicoEmpresa;

        private Registro0135Builder()
        {

        }

        private Registro0135Builder(
            ProdutoServicoEmpresa produtoservicoempresa)
        {
            ProdutoServicoEmpresa = produtoservicoempresa; ;
        }

        /// <summary>
        /// Copies the current product into a fresh builder, so each fluent step hands back a new
        /// object instead of this one.
        /// </summary>
        protected virtual Registro0135Builder Build()
        {
            return new Registro0135Builder(
                produtoServicoEmpresa);
        }

        public static Registro0135Builder Criar()
        {
            return new Registro0135Builder();
        }


        public virtual Registro0135Builder ComProdutoServicoEmpresa(
            ProdutoServicoEmpresa produtoservicoempresa)
        {
            ProdutoServicoEmpresa = produtoservicoempresa;
            return this.Build();
        }



        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa
        {
            get
            {
                return this.produtoServicoEmpresa;
            }
            protected set
            {
                this.produtoServicoEmpresa = value;
            }
        }



        public virtual IEnumerable<Registro0135> CriarRegistro0135()
        {
        
            // Makes one record per price-table item, dated when that item's reference table was
            // created (converted to local time) and valued at the item's price.
            var result = ProdutoServicoEmpresa.Preco.ItensTabelaPreco
                .Select(itemPreco => Registro0135.Criar().ComData
                    (TimeZoneInfo.ConvertTime(itemPreco.TabelaPrecoReferencia.CreationTime, TimeZoneInfo.Local))
                        .ComValorUnitario(itemPreco.Preco))
                        .ToList();

            // The current sale price is appended last and dated at the price's inclusion date, so
            // two table items yield three records in all.
            result.Add(Registro0135.Criar().ComData(ProdutoServicoEmpresa.Preco.DataInclusao).ComValorUnitario(ProdutoServicoEmpresa.Preco.Venda.Valor));
            
            return result;

        }

    }

}
