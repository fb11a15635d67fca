using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    /// <summary>
    /// Classe estática para auxiliar a criação de especificações relacionadas a classe GeracaoAutomaticaRelatorioHistorico
    /// </summary>
    public static class GeracaoAutomaticaRelatorioHistoricoSpecification
    {
        #region MaisUsadas

        /// <summary>
        /// Obtém os GeracaoAutomaticaRelatorioHistorico da empresa no ano e mês informados
        /// </summary>
        /// <param name="empresaReferencia">Referência da empresa para ser filtrada</param>
        /// <param name="ano">Ano para ser filtrado</param>
        /// <param name="mes">Mês para ser filtrado</param>
        /// <returns>Specification com Expression contendo a consulta</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<GeracaoAutomaticaRelatorioHistorico> PorEmpresaAnoMes(string empresaReferencia, int ano, int mes)
        {
            // All three conditions must hold. For example, company "A", year 2020 and month 5 does
            // not match a record for the same company in month 6. Equals on EmpresaReferencia is
            // case-sensitive when evaluated in memory.
            return new DirectSpecification<GeracaoAutomaticaRelatorioHistorico>(
                x => x.EmpresaReferencia.Equals(empresaReferencia) && x.Ano == ano && x.Mes == mes);
        }

        /// <summary>
        /// Obtém os GeracaoAutomaticaRelatorioHistorico da empresa informada
        /// </summary>
        /// <param name="empresaReferencia">Referência da empresa para ser filtrada</param>
        /// <returns>Specification com Expression contendo a consulta</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<GeracaoAutomaticaRelatorioHistorico> PorEmpresa(string empresaReferencia)
        {
            // Only the company is filtered here, so every year and month recorded for it is
            // returned.
            return new DirectSpecification<GeracaoAutomaticaRelatorioHistorico>(
                x => x.EmpresaReferencia.Equals(empresaReferencia));
        }

        #endregion
    }
}
