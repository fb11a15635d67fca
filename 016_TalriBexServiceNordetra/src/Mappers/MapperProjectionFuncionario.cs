/*
 * Maps rows to employees, with commission data from the same row and roles and city from lookups.
 * Only employees with a nonzero id and at least one qualifying role are kept.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Mappers
{
	public class MapperProjectionFuncionario : MapperProjection<Tb_Funcionario>
	{
		private readonly ILookup<int, Tb_Func_Papel> _papeis;
		private readonly ILookup<string, Tb_Cidade_Sis> _cidades;

		public MapperProjectionFuncionario(ILookup<int, Tb_Func_Papel> papeis, ILookup<string, Tb_Cidade_Sis> cidades)
		{
			_papeis = papeis;
			_cidades = cidades;
		}

		public override IEnumerable<Tb_Funcionario> Map(IEnumerable<object[]> allObjs)
		{
			var funcionarios = new List<Tb_Funcionario>();

			foreach (var objs in allObjs)
			{
				var funcionario = objs.To<Tb_Funcionario>();

				if (funcionario.Id_Funcionario != 0)
				{
					funcionario.Comissao = objs.To<Tb_Func_Comissao>();
					funcionario.Papeis = _papeis[funcionario.Id_Funcionario].ToList();
					funcionario.CidadeSis = _cidades[funcionario.Id_Cidade].FirstOrDefault();

					// A role qualifies when its description, uppercased, starts with V or T, so an
					// employee with no roles is dropped. Each role's Papel and Descricao are read
					// without a null check and must be set.
					if (funcionario.Papeis.Any(f =>
						f.Papel.Descricao.ToUpper().StartsWith("V") ||
						f.Papel.Descricao.ToUpper().StartsWith("T")))
					{
						funcionarios.Add(funcionario);
					}
				}
			}

			return funcionarios;
		}
	}
}
