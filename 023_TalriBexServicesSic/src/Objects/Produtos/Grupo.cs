/*
 * Holds a product group's id, active flag and description, with a sub-group sequence that starts
 * empty and grows through AdicionarSubGrupo.
 */
using System.Collections.Generic;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServicesSic.Objects.Produtos
{
	public class Grupo
	{
		public Grupo(int id, bool ativo, string descricao)
		{
			Id = id;
			Ativo = ativo;
			Descricao = descricao;

			SubGrupos = new List<SubGrupo>();
		}

		public int Id { get; }
		public bool Ativo { get; }
		public string Descricao { get; }

		// ReSharper disable once UnusedAutoPropertyAccessor.Global
		public IEnumerable<SubGrupo> SubGrupos { get; set; }

		public void AdicionarSubGrupo(SubGrupo subGrupo)
		{
			// Reassigns SubGrupos with whatever the Add helper returns.
			SubGrupos = SubGrupos.Add(subGrupo);
		}
	}
}
