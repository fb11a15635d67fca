/*
 * Holds the reference date and product list of a stock report for XML serialization. The date is
 * kept as a DateTime but read and written as a day-only text element. Products are written as a
 * Produtos array of Produto items.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioEstoque
{
    public class DadoEstoque
    {
        private DateTime dataReferencia;

        private List<ProdutoEstoque> produtos;

        public DadoEstoque()
        {
            // Starting with an empty list lets AdicionarProduto add without a null check. The
            // public setter can still replace the list, even with null.
            Produtos = new List<ProdutoEstoque>();
        }

        [XmlIgnore]
        public DateTime DataReferencia
        {
            get
            {
                return this.dataReferencia;
            }
            set
            {
                this.dataReferencia = value;
            }
        }

        [XmlElement(ElementName = "DataReferencia")]
        public string DataReferenciaReadOnly
        {
            get
            {
                // Only the calendar day is written, as year-month-day, so the time of day never
                // reaches the XML.
                return this.DataReferencia.Date.ToString("yyyy-MM-dd");
            }
            set
            {
                DateTime result = default(DateTime);
                // Text that fails to parse leaves the previous date in place instead of throwing.
                if (DateTime.TryParse(value, out result))
                {
                    this.DataReferencia = result;
                }
            }
        }

        [XmlArray("Produtos")]
        [XmlArrayItem("Produto", Type = typeof(ProdutoEstoque))]
        public List<ProdutoEstoque> Produtos
        {
            get
            {
                return this.produtos;
            }
            set
            {
                this.produtos = value;
            }
        }

        public void AdicionarProduto(ProdutoEstoque produtoEstoque)
        {
            // Null products are skipped silently rather than added to the list.
            if (produtoEstoque != null)
            {
                this.Produtos.Add(produtoEstoque);
            }
        }
    }
}
