/*
 * Groups a named partial total with its product and service entries for XML serialization. The
 * total is written with two decimals, and entries are added through AdicionarProdutoServico into a
 * list that is created on construction.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
    public class TotalizadorParcial
    {
        public string Nome { get; set; }

        [XmlIgnore]
        public decimal Valor { get; set; }

		[XmlElement("Valor")]
		public string ValorReadOnly
		{
			get
			{
				return Valor.ToString("F2");
			}
			set
			{
				decimal valor;

				if (decimal.TryParse(value, out valor))
				{
					this.Valor = valor;
				}
			}
		}

		/// <summary>
		/// Each entry's runtime type picks its element name inside ProdutosServicos:
		/// ProdutoReducaoZ is written as Produto and ServicoReducaoZ as Servico.
		/// </summary>
		[XmlArray("ProdutosServicos")]
		[XmlArrayItem("Produto", typeof(ProdutoReducaoZ))]
		[XmlArrayItem("Servico", typeof(ServicoReducaoZ))]
		public List<ProdutoServicoReducaoZ> ProdutosServicos { get; set; }

        public void AdicionarProdutoServico(ProdutoServicoReducaoZ produtoServico)
        {
            // Null entries are skipped silently.
            if (produtoServico == null)
                return;

            this.ProdutosServicos.Add(produtoServico);
        }

		public TotalizadorParcial()
		{
			// Creating the list here lets AdicionarProdutoServico add to a new instance straight
			// away.
			this.ProdutosServicos = new List<ProdutoServicoReducaoZ>();
		}
	}
}
