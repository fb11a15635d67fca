/*
 * Maps each row to an employee role and reads the role type from the same row into Papel, one
 * output per row. The employee mapper filters on the description of this Papel.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using System.Collections.Generic;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionPapel : MapperProjection<Tb_Func_Papel>
	{
		public override IEnumerable<Tb_Func_Papel> Map(IEnumerable<object[]> allObjs)
		{
			var papeis = new List<Tb_Func_Papel>();

			foreach (var objs in allObjs)
			{
				var papel = objs.To<Tb_Func_Papel>();

				papel.Papel = objs.To<Tb_Func_Papel_Tipo_Sis>();

				papeis.Add(papel);
			}

			return papeis;
		}
	}
}
