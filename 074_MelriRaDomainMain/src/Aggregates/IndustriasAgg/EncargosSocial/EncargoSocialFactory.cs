/*
 * Builds EncargoSocial instances with chained setters: each Setar method stores one value and
 * returns the same factory. Criar reads that stored state, and the Id comes from
 * EntityBaseFactory. The company reference is kept as text and becomes an ObjectId only inside
 * Criar.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EncargosSocial
{
	using System.Collections.Generic;
	using MelriRa.Domain.Core;
	using MongoDB.Bson;
	using Resources;
	using System.Runtime.CompilerServices;

	public class EncargoSocialFactory : EntityBaseFactory<EncargoSocialFactory>
	{
		private string empresaReferencia;
		private IEnumerable<ItemEncargoSocial> incidencias;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EncargoSocialFactory SetarIncidencias(IEnumerable<ItemEncargoSocial> incidencias)
		{
			this.incidencias = incidencias;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EncargoSocialFactory SetarEmpresaReferencia(string empresaReferencia)
		{
			this.empresaReferencia = empresaReferencia;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual EncargoSocial Criar()
		{
			// Each call creates a new entity from the current state, so two calls share the same
			// incidencias sequence.
			return new EncargoSocial(this.incidencias, HelperObjectId.TryParseReferencia(this.empresaReferencia), this.Id);
		}
	}
}
