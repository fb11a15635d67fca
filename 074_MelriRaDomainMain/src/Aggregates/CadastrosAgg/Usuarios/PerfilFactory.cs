/*
 * Builds a Perfil by collecting a description and restrictions, then Criar passes them along with
 * Ativo, Versao and Id inherited from FactoryEntityBase.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios
{
	public class PerfilFactory : FactoryEntityBase<PerfilFactory>
	{
		private string descricao;
		/// <summary>
		/// Created once per factory and never cleared, so a second Criar also receives every
		/// restriction added before the first.
		/// </summary>
		private readonly List<IRestricao> Restricoes;

		public PerfilFactory()
		{
			Restricoes = new List<IRestricao>();
		}

		public virtual PerfilFactory SetarDescricao(string descricao)
		{
			this.descricao = descricao;
			return this;
		}

		public virtual PerfilFactory AdicionarRestricao(IRestricao restricao)
		{
			// A null restriction is ignored and the chain continues.
			if (restricao == null)
				return this;

			Restricoes.Add(restricao);
			return this;
		}

		public virtual PerfilFactory AdicionarRestricoes(IEnumerable<IRestricao> restricoes)
		{
			// The input is turned into a list first, and an empty result leaves the factory
			// unchanged; null elements inside it are not filtered out.
			var listaRestricoes = restricoes.ToListEmptyWhenNull();
			if (!listaRestricoes.Any())
				return this;

			Restricoes.AddRange(listaRestricoes);
			return this;
		}

		public virtual Perfil Criar()
		{
			return new Perfil(descricao, Restricoes, Ativo, Versao, Id);
		}
	}
}
