/*
 * Defines one item of an EncargoSocial: an ObjectId reference, a description and a decimal
 * percentage. The constructor writes all three through protected setters, so callers can only read
 * them afterwards. The properties are virtual, which lets a subclass such as
 * ItemEncargoSocialProducao override them.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EncargosSocial
{
	using MongoDB.Bson;
	using Resources;
	using System.Runtime.CompilerServices;

	public class ItemEncargoSocial
	{
		private ObjectId incidenciaEncargoSocialReferencia;
		private string descricao;
		private decimal percentual;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemEncargoSocial(ObjectId incidenciaEncargoSocialReferencia, string descricao, decimal percentual)
		{
			this.IncidenciaEncargoSocialReferencia = incidenciaEncargoSocialReferencia;
			this.Descricao = descricao;
			this.Percentual = percentual;
		}

		public virtual ObjectId IncidenciaEncargoSocialReferencia
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.incidenciaEncargoSocialReferencia;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
				this.incidenciaEncargoSocialReferencia = value;
			}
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

		public virtual decimal Percentual
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.percentual;
			}
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
				this.percentual = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemEncargoSocial()
		{
		}
	}
}
