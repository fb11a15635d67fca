using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    /// <summary>
    /// Histórico da geração automática de relatórios de uma empresa em um determinado ano e mês.
    /// </summary>
    [CollectionName("GeracaoAutomaticaRelatoriosHistorico")]
    public class GeracaoAutomaticaRelatorioHistorico : EntityBase
    {
        #region Construtor

        /// <summary>
        /// Construtor com parâmetro para ser utilizado pelo Factory
        /// </summary>
        /// <param name="empresaReferencia">Referência da Empresa</param>
        /// <param name="ano">Ano</param>
        /// <param name="mes">Mês</param>
        /// <param name="id">Identificador único</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeracaoAutomaticaRelatorioHistorico(string empresaReferencia, int ano, int mes, ObjectId id = new ObjectId())
            : base(id)
        {
            // No check is made here, so an empty or null company reference, or a month outside 1
            // to 12, is stored exactly as given.
            this.EmpresaReferencia = empresaReferencia;
            // Ano and Mes are kept as separate integers, so PorEmpresaAnoMes compares both fields
            // for equality rather than comparing dates.
            this.Ano = ano;
            this.Mes = mes;
        }

        #endregion

        #region Propriedades Principais

        /// <summary>
        /// Referência da Empresa
        /// </summary>
        public virtual string EmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Ano
        /// </summary>
        public virtual int Ano { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Mês
        /// </summary>
        public virtual int Mes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion

        #region Construtor Proxy ORM

        /// <summary>
        /// Construtor vazio para utilização do Proxy do mongo
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GeracaoAutomaticaRelatorioHistorico() { }

        #endregion
    }
}
