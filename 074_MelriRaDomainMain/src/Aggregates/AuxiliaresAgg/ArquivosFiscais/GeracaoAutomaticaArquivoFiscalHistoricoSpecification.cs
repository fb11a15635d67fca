/*
 * Query filters over the history records. PorEmpresaAnoMes matches one company reference in a
 * single year and month, and PorEmpresa matches all of that company's periods.
 */
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais
{
	public static class GeracaoAutomaticaArquivoFiscalHistoricoSpecification
	{
		public static Specification<GeracaoAutomaticaArquivoFiscalHistorico> PorEmpresaAnoMes(string empresaReferencia, int ano, int mes)
		{
			// Calling Equals on the stored value means a record with a null EmpresaReferencia
			// cannot match when the predicate runs in memory.
			return new DirectSpecification<GeracaoAutomaticaArquivoFiscalHistorico>(x => x.EmpresaReferencia.Equals(empresaReferencia) && x.Ano == ano && x.Mes == mes);
		}

		public static Specification<GeracaoAutomaticaArquivoFiscalHistorico> PorEmpresa(string empresaReferencia)
		{
			return new DirectSpecification<GeracaoAutomaticaArquivoFiscalHistorico>(x => x.EmpresaReferencia.Equals(empresaReferencia));
		}
	}
}
