/*
 * History record of one automatic fiscal-file generation for a company reference, year and month,
 * tagged for the GeracaoAutomaticaArquivosFiscaisHistorico collection.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais
{
	[CollectionName("GeracaoAutomaticaArquivosFiscaisHistorico")]
	public class GeracaoAutomaticaArquivoFiscalHistorico : EntityBase
	{
		/// <summary>
		/// The id parameter is optional, so callers without an id still get a record whose Id is
		/// default(ObjectId).
		/// </summary>
		public GeracaoAutomaticaArquivoFiscalHistorico(string empresaReferencia, int ano, int mes,
			ObjectId id = default(ObjectId))
		{
			Id = id;
			EmpresaReferencia = empresaReferencia;
			Ano = ano;
			Mes = mes;
		}

		public virtual string EmpresaReferencia { get; protected set; }

		public virtual int Ano { get; protected set; }

		public virtual int Mes { get; protected set; }

		public GeracaoAutomaticaArquivoFiscalHistorico()
		{
		}
	}
}
