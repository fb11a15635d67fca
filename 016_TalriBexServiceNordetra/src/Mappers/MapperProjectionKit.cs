/*
 * Maps each row to a kit and fills Itens with a list of its items, looked up by kit id. A kit
 * without items gets an empty list, and no row is skipped.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionKit : MapperProjection<Tb_Est_Kit>
	{
		private readonly ILookup<int, Tb_Est_Kit_Item> _itens;

		public MapperProjectionKit(ILookup<int, Tb_Est_Kit_Item> itens)
		{
			_itens = itens;
		}

		public override IEnumerable<Tb_Est_Kit> Map(IEnumerable<object[]> allObjs)
		{
			var kits = new List<Tb_Est_Kit>();

			foreach (var objs in allObjs)
			{
				var kit = objs.To<Tb_Est_Kit>();

				kit.Itens = _itens[kit.Id_Kit].ToList();

				kits.Add(kit);
			}

			return kits;
		}
	}
}
