/*
 * Maps rows to suppliers and skips any whose supplier id is zero. Each kept supplier gets its city
 * from a string-keyed lookup, taking the first match or null. That lookup must be filled before
 * Map is called.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionFornecedor : MapperProjection<Tb_Fornecedor>
	{
		private readonly ILookup<string, Tb_Cidade_Sis> _cidades;
		
		public MapperProjectionFornecedor(ILookup<string, Tb_Cidade_Sis> cidades)
		{
			_cidades = cidades;
		}

		public override IEnumerable<Tb_Fornecedor> Map(IEnumerable<object[]> allObjs)
		{
			var fornecedores = new List<Tb_Fornecedor>();

			foreach (var objs in allObjs)
			{
				var fornecedor = objs.To<Tb_Fornecedor>();

				if (fornecedor.Id_Fornec != 0)
				{
					fornecedor.CidadeSis = _cidades[fornecedor.Id_Cidade].FirstOrDefault();

					fornecedores.Add(fornecedor);
				}						
			}

			return fornecedores;
		}
	}
}
