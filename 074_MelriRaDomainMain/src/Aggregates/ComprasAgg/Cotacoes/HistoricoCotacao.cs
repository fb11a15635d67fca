/*
 * Records one status change of a quotation: the status, the user name, an optional note and when
 * it happened. Its properties are set only by the constructor or by subclasses.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
	public class HistoricoCotacao
    {
		public HistoricoCotacao(SituacaoCotacao situacao, string nomeUsuario, string observacao = null, DateTime dataHora = new DateTime())
        {
			Situacao = situacao;
			NomeUsuario = nomeUsuario;
			Observacao = observacao;
			// An omitted or default date is replaced by local DateTime.Now, so this constructor
			// never stores default(DateTime).
			DataHora = dataHora.Equals(new DateTime()) ? DateTime.Now : dataHora;
        }

		public HistoricoCotacao()
        {
        }
	
		public virtual SituacaoCotacao Situacao { get; protected set; }
	
		public virtual string NomeUsuario { get; protected set; }
	
		public virtual string Observacao { get; protected set; }
	
		public virtual DateTime DataHora { get; protected set; }
    }
}
