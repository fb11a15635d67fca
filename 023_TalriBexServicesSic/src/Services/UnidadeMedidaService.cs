/*
 * Builds one UnidadeMedida per distinct Pro_unidade, numbered from 1 in order of first appearance.
 * Each description is the unit prefixed with "Descrição ".
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class UnidadeMedidaService : IUnidadeMedidaService
	{
		public IEnumerable<UnidadeMedida> ObterListaUnidadeMedida(IEnumerable<Produto> produtos)
		{
			var listaUnidadeMedida = new List<UnidadeMedida>();
			// Null or empty units are not filtered out, so they form a group of their own. E.g.
			// "UN", "KG", "UN" give UN id 1 and KG id 2.
			var unidadesMedidas = produtos.GroupBy(produto => produto.Pro_unidade);

			var contador = 1;
			foreach (var unidade in unidadesMedidas)
			{
				listaUnidadeMedida.Add(new UnidadeMedida(
					contador, $"Descrição {unidade.Key}", unidade.Key
				));
				contador++;
			}

			return listaUnidadeMedida;
		}
	}
}
