/*
 * Builds the brand list from products: each distinct non-empty Pro_marca becomes a Marca, numbered
 * from 1 in order of first appearance.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class MarcaService : IMarcaService
	{
		public IEnumerable<Marca> ObterListaMarcas(IEnumerable<Produto> produtos)
		{
			var listaMarcas = new List<Marca>();
			// Grouping compares the strings exactly, so "Acme" and "ACME" become two brands.
			var marcas = produtos
				.Where(produto => !string.IsNullOrEmpty(produto.Pro_marca))
				.GroupBy(produto => new { produto.Pro_marca });

			// E.g. brands A, B, A give A id 1 and B id 2.
			var contador = 1;
			foreach (var produtoMarca in marcas)
			{
				listaMarcas.Add(new Marca(contador, produtoMarca.Key.Pro_marca));
				contador++;
			}

			return listaMarcas;
		}
	}
}
