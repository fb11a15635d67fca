/*
 * Fluent builder for the report-generation history entity: each setter stores one value in the
 * factory and returns the same instance, so calls chain in any order, and Criar passes the stored
 * values plus the Id member to the entity constructor.
 */
using System.Runtime.CompilerServices;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    /// <summary>
    /// Classe responsável por criar a classe de GeracaoAutomaticaRelatorioHistorico
    /// </summary>
    public class GeracaoAutomaticaRelatorioHistoricoFactory : EntityBaseFactory<GeracaoAutomaticaRelatorioHistoricoFactory>
    {
        private string empresaReferencia;
        private int ano;
        private int mes;

        #region Sets

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GeracaoAutomaticaRelatorioHistoricoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            this.empresaReferencia = empresaReferencia;
            // Returning this lets calls chain, e.g. SetarAno(2024).SetarMes(3).Criar().
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GeracaoAutomaticaRelatorioHistoricoFactory SetarAno(int ano)
        {
            this.ano = ano;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GeracaoAutomaticaRelatorioHistoricoFactory SetarMes(int mes)
        {
            this.mes = mes;
            return this;
        }

        #endregion

        #region Create

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GeracaoAutomaticaRelatorioHistorico Criar()
        {
            // Nothing is checked here, so a field never set reaches the entity as null or 0.
            return new GeracaoAutomaticaRelatorioHistorico(empresaReferencia, ano, mes, Id);
        }

        #endregion
    }
}
