/*
 * Fluent builder for the history record. Each Setar method stores one value and returns the same
 * factory, so calls chain in any order. Criar then passes those values and the inherited Id to the
 * record's constructor. Fields never set reach the record as null or 0.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais
{
	public class GeracaoAutomaticaArquivoFiscalHistoricoFactory : EntityBaseFactory<GeracaoAutomaticaArquivoFiscalHistoricoFactory>
	{
		private string _empresaReferencia;
		private int _ano;
		private int _mes;

		public virtual GeracaoAutomaticaArquivoFiscalHistoricoFactory SetarEmpresaReferencia(string empresaReferencia)
		{
			_empresaReferencia = empresaReferencia;
			return this;
		}

		public virtual GeracaoAutomaticaArquivoFiscalHistoricoFactory SetarAno(int ano)
		{
			_ano = ano;
			return this;
		}

		public virtual GeracaoAutomaticaArquivoFiscalHistoricoFactory SetarMes(int mes)
		{
			_mes = mes;
			return this;
		}

		public virtual GeracaoAutomaticaArquivoFiscalHistorico Criar()
		{
			return new GeracaoAutomaticaArquivoFiscalHistorico(_empresaReferencia, _ano, _mes, Id);
		}
	}
}
