/*
 * Records a sale price for a product-company reference on a date. Data defaults to
 * DateTime.MinValue and Preco to 0.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	public class ItemPrecoVendaDto
	{
        public string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;
        public DateTime Data { get; set; } = DateTime.MinValue;
        public decimal Preco { get; set; }
	}
}
