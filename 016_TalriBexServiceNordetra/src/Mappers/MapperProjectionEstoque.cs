/*
 * Assembles stock records from rows and links each one to its product, service, composition and
 * serials through lookups given at construction. A record is resolved in two steps: first its
 * identifier, then the other lookups under that identifier's id. Stock rows with no identifier are
 * left out.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Estoques;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionEstoque : MapperProjection<Tb_Estoque>
	{
		private readonly ILookup<int, Tb_Est_Identificador> _identificadores;
		private readonly ILookup<int, Tb_Est_Produto> _produtos;
		private readonly ILookup<int, Tb_Est_Servico> _servicos;
		private readonly ILookup<int, Tb_Est_Serial> _seriais;
		private readonly ILookup<int, Tb_Est_Composicao> _composicoes;

		public MapperProjectionEstoque(ILookup<int, Tb_Est_Identificador> identificadores,
											ILookup<int, Tb_Est_Produto> produtos,
											ILookup<int, Tb_Est_Servico> servicos,
											ILookup<int, Tb_Est_Serial> seriais,
											ILookup<int, Tb_Est_Composicao> composicoes)
		{
			_identificadores = identificadores;
			_produtos = produtos;
			_servicos = servicos;
			_seriais = seriais;
			_composicoes = composicoes;
		}

		public override IEnumerable<Tb_Estoque> Map(IEnumerable<object[]> allObjs)
		{
			var estoques = new List<Tb_Estoque>();

			foreach (var objs in allObjs)
			{
				var estoque = objs.To<Tb_Estoque>();

				// The stock id keys this lookup, and the identifier's own id keys the ones below.
				// For example, stock 10 whose identifier has id 42 reads its product, service,
				// composition and serials under 42.
				var identificador = _identificadores[estoque.Id_Estoque].FirstOrDefault();

				if (identificador != null)
				{
					// Product, service and composition keep the first match or null, while serials
					// collect every match into a list.
					estoque.Produto = _produtos[identificador.Id_Identificador].FirstOrDefault();
					estoque.Servico = _servicos[identificador.Id_Identificador].FirstOrDefault();
					estoque.Composicao = _composicoes[identificador.Id_Identificador].FirstOrDefault();
					estoque.Seriais = _seriais[identificador.Id_Identificador].ToList();

					estoques.Add(estoque);
				}
			}

			return estoques;
		}
	}
}
