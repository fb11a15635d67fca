/*
 * Builds a list with exactly one group, id 1. It holds one sub-group for each distinct description
 * and sub-group code pair found in the products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.ServicesSic.Objects.Produtos;
using TalriBex.ServicesSic.Services.Interfaces;

namespace TalriBex.ServicesSic.Services
{
	public class GrupoService : IGrupoService
	{
		public IEnumerable<Grupo> ObterListaGrupos(IEnumerable<Produto> produtos)
		{
			List<Grupo> grupos = new List<Grupo>();
			var grupo = new Grupo(1, true, "Geral (Convertido)");

			// Products with a null or empty Cas_descricao are skipped. A code that appears with
			// two descriptions gives two sub-groups with the same id.
			var subGrupos = produtos
				.Where(produto => !string.IsNullOrEmpty(produto.Cas_descricao))
				.GroupBy(produto => new { produto.Cas_descricao, produto.Cas_subgrupo });

			foreach (var subGrupo in subGrupos)
			{
				// A non-numeric Cas_subgrupo makes Convert.ToInt32 throw, and a null one gives 0.
				grupo.AdicionarSubGrupo(new SubGrupo(
						   Convert.ToInt32(subGrupo.Key.Cas_subgrupo),
							true,
						   subGrupo.Key.Cas_descricao
						   ));
			}

			// The single group is returned even when no products qualify.
			grupos.Add(grupo);
			return grupos;
		}
	}
}
