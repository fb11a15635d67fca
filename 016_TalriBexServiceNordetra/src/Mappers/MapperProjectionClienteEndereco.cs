/*
 * Turns each row into a complementary address and attaches its city from a string-keyed lookup,
 * keeping the first match or null. Unlike the client mapper it filters nothing, so there is one
 * address per input row.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionClienteEndereco : MapperProjection<Tb_Cli_End_Cmpl>
	{
		private readonly ILookup<string, Tb_Cidade_Sis> _cidades;

		public MapperProjectionClienteEndereco(ILookup<string, Tb_Cidade_Sis> cidades)
		{
			_cidades = cidades;
		}

		public override IEnumerable<Tb_Cli_End_Cmpl> Map(IEnumerable<object[]> allObjs)
		{
			var enderecos = new List<Tb_Cli_End_Cmpl>();

			foreach (var objs in allObjs)
			{
				var endereco = objs.To<Tb_Cli_End_Cmpl>();

				endereco.CidadeSis = _cidades[endereco.Id_Cidade].FirstOrDefault();

				enderecos.Add(endereco);
			}

			return enderecos;
		}
	}
}
