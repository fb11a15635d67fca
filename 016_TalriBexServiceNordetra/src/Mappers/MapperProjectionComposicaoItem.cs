/*
 * Maps each row to a composition item and resolves its stock identifier through a lookup keyed by
 * identifier id, keeping only the first match.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionComposicaoItem : MapperProjection<Tb_Est_Comp_Item>
	{
		private readonly ILookup<int, Tb_Est_Identificador> _identificadores;

		public MapperProjectionComposicaoItem(ILookup<int, Tb_Est_Identificador> identificadores)
		{
			_identificadores = identificadores;
		}

		public override IEnumerable<Tb_Est_Comp_Item> Map(IEnumerable<object[]> allObjs)
		{
			var itensComposicoes = new List<Tb_Est_Comp_Item>();

			foreach (var objs in allObjs)
			{
				var itemComposicao = objs.To<Tb_Est_Comp_Item>();

				// When no identifier has that id, Identificador is null, yet the item is still
				// added, so readers of Identificador must allow for null.
				itemComposicao.Identificador = _identificadores[itemComposicao.Id_Identificador].FirstOrDefault();

				itensComposicoes.Add(itemComposicao);
			}

			return itensComposicoes;
		}
	}
}
