/*
 * Subclass of ItemEncargoSocial that adds no members. Both constructors pass straight through to
 * the base, so it differs only by runtime type, which ItemEncargoSocialFactory selects when
 * producao is true.
 */
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EncargosSocial
{
	using MongoDB.Bson;
	using System.Runtime.CompilerServices;

	public class ItemEncargoSocialProducao : ItemEncargoSocial
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemEncargoSocialProducao(ObjectId incidenciaEncargoSocialReferencia, string descricao, decimal percentual)
			: base(incidenciaEncargoSocialReferencia, descricao, percentual)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ItemEncargoSocialProducao()
		{
		}
	}
}
