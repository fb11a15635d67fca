/*
 * Defines the IncidenciaCusto entity, stored in the "IncidenciasCusto" collection. It adds only a
 * description to the active flag, version and id that Entity keeps.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCusto
{
	using MelriRa.Domain.Core;
	using MelriRa.Infrastructure.Crosscutting.Attribute;
	using MelriRa.Infrastructure.Crosscutting.Validation;
	using MongoDB.Bson;
	using System;
	using Resources;
	using System.Runtime.CompilerServices;

	[CollectionName("IncidenciasCusto")]
	public class IncidenciaCusto : Entity
	{
		private string descricao;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IncidenciaCusto(string descricao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
			: base(ativo, versao, id)
		{
			// Runs after the base constructor has stored ativo, versao and id, and requires a
			// description of at least one character. The message is built from the runtime type
			// name, so a subclass reports its own name.
			AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
			this.Descricao = descricao;
		}

		public virtual string Descricao
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.descricao;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
				this.descricao = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IncidenciaCusto()
		{
		}
	}
}
