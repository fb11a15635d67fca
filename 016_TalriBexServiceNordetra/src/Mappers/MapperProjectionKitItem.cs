/*
 * Maps each row to a kit item and attaches the stock identifier found under its identifier id,
 * keeping only the first match. When nothing matches, Identificador is null, yet the item is still
 * returned, one output per input row.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionKitItem : MapperProjection<Tb_Est_Kit_Item>
	{
		private readonly ILookup<int, Tb_Est_Identificador> _identificadores;

		public MapperProjectionKitItem(ILookup<int, Tb_Est_Identificador> identificadores)
		{
			_identificadores = identificadores;
		}

		public override IEnumerable<Tb_Est_Kit_Item> Map(IEnumerable<object[]> allObjs)
		{
			var itensKit = new List<Tb_Est_Kit_Item>();

			foreach (var objs in allObjs)
			{
				var itemKit = objs.To<Tb_Est_Kit_Item>();

				itemKit.Identificador = _identificadores[itemKit.Id_Identificador].FirstOrDefault();

				itensKit.Add(itemKit);
			}

			return itensKit;
		}
	}
}
