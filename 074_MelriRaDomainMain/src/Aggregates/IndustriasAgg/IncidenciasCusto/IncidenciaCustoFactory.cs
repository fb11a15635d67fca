/*
 * Builds IncidenciaCusto from a stored description plus the Ativo, Versao and Id held by
 * FactoryEntityBase. An empty description is rejected by the constructor when Criar runs, not when
 * it is set.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCusto
{
	using MelriRa.Domain.Core;
	using MongoDB.Bson;
	using System.Runtime.CompilerServices;

	public class IncidenciaCustoFactory : FactoryEntityBase<IncidenciaCustoFactory>
	{
		private string descricao;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IncidenciaCustoFactory SetarDescricao(string descricao)
		{
			this.descricao = descricao;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual IncidenciaCusto Criar()
		{
			return new IncidenciaCusto(this.descricao, this.Ativo, this.Versao, this.Id);
		}
	}
}
