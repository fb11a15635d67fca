/*
 * Builds ItemEncargoSocial values with chained setters, each storing one field and returning the
 * factory. It has no base factory, so it sets no id or active flag. The reference stays text until
 * Criar parses it with HelperObjectId.TryParseReferencia. Criar then picks the concrete class from
 * the producao flag.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EncargosSocial
{
	using MelriRa.Domain.Core;
	using MongoDB.Bson;
	using System.Runtime.CompilerServices;

	public class ItemEncargoSocialFactory
	{
		private string descricao;
		private string incidenciaSocialReferencia;
		private decimal percentual;
		/// <summary>
		/// Defaults to false, so if SetarProducao is never called the factory yields a plain
		/// ItemEncargoSocial.
		/// </summary>
		private bool producao;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ItemEncargoSocialFactory SetarIncidenciaSocialReferencia(string incidenciaSocialReferencia)
		{
			this.incidenciaSocialReferencia = incidenciaSocialReferencia;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ItemEncargoSocialFactory SetarDescricao(string descricao)
		{
			this.descricao = descricao;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ItemEncargoSocialFactory SetarPercentual(decimal percentual)
		{
			this.percentual = percentual;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ItemEncargoSocialFactory SetarProducao(bool producao)
		{
			this.producao = producao;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ItemEncargoSocial Criar()
		{
			// Both branches pass the same three values, so only the runtime type differs. For
			// example, SetarProducao(true) gives an ItemEncargoSocialProducao, and the declared
			// return type is ItemEncargoSocial either way.
			if (!this.producao)
			{
				return new ItemEncargoSocial(HelperObjectId.TryParseReferencia(this.incidenciaSocialReferencia), this.descricao, this.percentual);
			}
			return new ItemEncargoSocialProducao(HelperObjectId.TryParseReferencia(this.incidenciaSocialReferencia), this.descricao, this.percentual);
		}
	}
}
