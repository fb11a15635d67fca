/*
 * Defines the EncargoSocial entity, stored in the "EncargosSociais" collection. It pairs a company
 * ObjectId with a sequence of ItemEncargoSocial items. Both values are set by the constructor
 * through protected setters, so outside code can read them but not replace them.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EncargosSocial
{
	using System.Collections.Generic;
	using MelriRa.Infrastructure.Crosscutting.Attribute;
	using MelriRa.Infrastructure.Data.Core.Interfaces;
	using MelriRa.Domain.Core;
	using MongoDB.Bson;
	using Resources;
	using System.Runtime.CompilerServices;

	[CollectionName("EncargosSociais")]
	public class EncargoSocial : EntityBase, IEntityEmpresa
	{
		private IEnumerable<ItemEncargoSocial> incidencias;
		private ObjectId empresaReferencia;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EncargoSocial(IEnumerable<ItemEncargoSocial> incidencias, ObjectId empresaReferencia, ObjectId id = default(ObjectId))
			: base(id)
		{
			this.Incidencias = incidencias;
			this.EmpresaReferencia = empresaReferencia;
		}

		public virtual IEnumerable<ItemEncargoSocial> Incidencias
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.incidencias;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
				this.incidencias = value;
			}
		}

		[Index("EmpresaReferencia")]
		public virtual ObjectId EmpresaReferencia
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.empresaReferencia;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
				this.empresaReferencia = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EncargoSocial()
		{
		}
	}
}
