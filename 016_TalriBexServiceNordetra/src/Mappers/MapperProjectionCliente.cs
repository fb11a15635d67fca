/*
 * Builds client objects from rows of object arrays. Each row becomes a Tb_Cliente, and rows whose
 * client id is zero are dropped. A kept client also gets its person, company and extra parts from
 * the same row. Its addresses, city and card administrators come from lookups given at
 * construction, so those lookups must be filled before Map runs.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionCliente : MapperProjection<Tb_Cliente>
	{
		private readonly ILookup<string, Tb_Cidade_Sis> _cidades;
		private readonly ILookup<int, Tb_Cli_End_Cmpl> _enderecos;
		private readonly ILookup<int, Tb_Cartao_Administradora> _admsCartao;

		public MapperProjectionCliente(ILookup<string, Tb_Cidade_Sis> cidades,
											ILookup<int, Tb_Cli_End_Cmpl> enderecos,
											ILookup<int, Tb_Cartao_Administradora> admsCartao)
		{
			_cidades = cidades;
			_enderecos = enderecos;
			_admsCartao = admsCartao;
		}

		public override IEnumerable<Tb_Cliente> Map(IEnumerable<object[]> allObjs)
		{
			var clientes = new List<Tb_Cliente>();

			foreach (var objs in allObjs)
			{
				var cliente = objs.To<Tb_Cliente>();

				if (cliente.Id_Cliente != 0)
				{
					cliente.Fisica = objs.To<Tb_Cli_Pf>();
					cliente.Juridica = objs.To<Tb_Cli_Pj>();
					cliente.Adicional = objs.To<Tb_Cli_Adicional>();
					cliente.EnderecosComplemento = _enderecos[cliente.Id_Cliente].ToList();
					// The city key is a string, and only the first match is kept; with no match
					// CidadeSis is null, while the two list properties become empty lists.
					cliente.CidadeSis = _cidades[cliente.Id_Cidade].FirstOrDefault();
					cliente.AdmsCartao = _admsCartao[cliente.Id_Cliente].ToList();

					clientes.Add(cliente);
				}
			}

			return clientes;
		}
	}
}
