/*
 * Maps each row to a composition and attaches its items, grouped by composition id in the lookup
 * given at construction; every input row yields one output.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionComposicao : MapperProjection<Tb_Est_Composicao>
	{
		private readonly ILookup<int, Tb_Est_Comp_Item> _composicoesItens;

		public MapperProjectionComposicao(ILookup<int, Tb_Est_Comp_Item> composicoesItens)
		{
			_composicoesItens = composicoesItens;
		}

		public override IEnumerable<Tb_Est_Composicao> Map(IEnumerable<object[]> allObjs)
		{
			var composicoes = new List<Tb_Est_Composicao>();

			foreach (var objs in allObjs)
			{
				var composicao = objs.To<Tb_Est_Composicao>();

				// Itens receives the lookup's sequence directly rather than a new list; a
				// composition id with no items gives an empty sequence, not null.
				composicao.Itens = _composicoesItens[composicao.Id_Composicao];

				composicoes.Add(composicao);
			}

			return composicoes;
		}
	}
}
