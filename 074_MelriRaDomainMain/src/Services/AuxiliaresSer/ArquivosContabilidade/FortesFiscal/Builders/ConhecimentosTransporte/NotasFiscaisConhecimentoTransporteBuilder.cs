/*
 * Turns the movements referenced by a MovimentacaoCtrc into a list of Nct records. A caller takes
 * the shared instance from GetInstance, sets the MovimentacaoCtrc and a lookup function through
 * the two Com methods, then calls Build. Build passes the referenced ids to the lookup as strings,
 * keeps the results that are DocumentoFiscal, and maps each of those to an Nct. Both inputs are
 * stored on the one static instance, so values set by one caller remain in place for the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte;
using MelriRa.Infrastructure.Crosscutting.EntityAttributesMetadata;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ConhecimentosTransporte
{
	public class NotasFiscaisConhecimentoTransporteBuilder
	{
		#region Propriedades

		/// <summary>
		/// One shared instance, so every caller works with the same stored properties.
		/// </summary>
		private static NotasFiscaisConhecimentoTransporteBuilder _instance;

		public virtual MovimentacaoCtrc ConhecimentoTransporte { get; protected set; }

		/// <summary>
		/// Receives the referenced ids as strings and returns the matching movements. It is
		/// supplied from outside rather than looked up by this class.
		/// </summary>
		public virtual Func<IEnumerable<string>, IEnumerable<Movimentacao>> ActionObterMovimentacoesPorListaIds { get; protected set; }

		#endregion

		#region Construtores

		private NotasFiscaisConhecimentoTransporteBuilder()
		{
		}

		#endregion

		#region Métodos

		public static NotasFiscaisConhecimentoTransporteBuilder GetInstance()
		{
			return _instance ?? (_instance = new NotasFiscaisConhecimentoTransporteBuilder());
		}

		/// <summary>
		/// Returns this so the Com calls and Build can be chained.
		/// </summary>
		public virtual NotasFiscaisConhecimentoTransporteBuilder ComConhecimentoTransporte(MovimentacaoCtrc conhecimentoTransporte)
		{
			ConhecimentoTransporte = conhecimentoTransporte;
			return this;
		}

		public virtual NotasFiscaisConhecimentoTransporteBuilder ComActionObterMovimentacoesPorListaIds(Func<IEnumerable<string>, IEnumerable<Movimentacao>> actionObterMovimentacoesPorListaIds)
		{
			ActionObterMovimentacoesPorListaIds = actionObterMovimentacoesPorListaIds;
			return this;
		}

		/// <summary>
		/// Both ConhecimentoTransporte and the lookup function must be set before this runs, since
		/// both are dereferenced without a null check.
		/// </summary>
		public virtual IEnumerable<Nct> Build()
		{
			return ActionObterMovimentacoesPorListaIds
					.Invoke(ConhecimentoTransporte.MovimentacoesReferencias.Select(id => id.ToString()))
					.OfType<DocumentoFiscal>()
					.Select(x =>
					{
						return Nct.Criar()
								.ComModelo(x.Modelo.Modelo)
								.ComSerie(x.Serie)
								.ComSubserie(((object)x).To<NotaFiscalCompra>()?.SubSerie)
								.ComNumero(x.Numero.ToString())
								.ComDataEmissao(x.DataHoraEmissao)
								.ComValorTotal(x.Total)
								.ComChaveEletronica(((object)x).To<DocumentoFiscalEletronico>()?.ChaveAcesso)
								as Nct;
					})
					.ToListEmptyWhenNull();
		}

		#endregion
	}
}
