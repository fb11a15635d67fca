/*
 * Abstract base for accounting-file settings; each subclass must supply a fixed Codigo.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
	public abstract class ArquivoContabilidade
	{
		public abstract int Codigo { get; }

		protected ArquivoContabilidade()
		{
		}
	}
}
