/*
 * Picks the date and kind of the next monthly physical fuel stock record for a company. Callers
 * start from Criar, set the movement date, the company id and optionally the previous record
 * through the chained Com methods, then call Build. Build returns a new instance rather than this.
 * Without a previous record the result is an initial record. After an initial record the next one
 * falls on the last day of that record's month. After that, records follow one month apart.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    [CollectionName("EstoquesFisicosCombutiveis")]
    public class EstoqueFisicoCombustivel : EntityBase, IEntityEmpresa
    {
        /// <summary>
        /// Set only by ComRegistroAnterior and read only by Build.
        /// </summary>
        EstoqueFisicoCombustivel _estoqueFisicoCombustivelAnterior;
        public EstoqueFisicoCombustivel() { SetThis(this); }
        public EstoqueFisicoCombustivel(DateTime data, ObjectId empresaReferencia, ObjectId id = default(ObjectId))
        {
            SetId(id);
            Data = data;
            EmpresaReferencia = empresaReferencia;
        }
        public virtual DateTime Data { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public static EstoqueFisicoCombustivel Criar() { return new EstoqueFisicoCombustivel(); }
        public virtual EstoqueFisicoCombustivel ComDataMovimento(DateTime dataMovimento) { Data = dataMovimento; return this; }
        /// <summary>
        /// ObjectId.Parse throws if idEmpresa is not a valid 24-digit hex id.
        /// </summary>
        public virtual EstoqueFisicoCombustivel ComEmpresaReferencia(string idEmpresa) { EmpresaReferencia = ObjectId.Parse(idEmpresa); return this; }
        public virtual EstoqueFisicoCombustivel ComRegistroAnterior(EstoqueFisicoCombustivel estoqueFisicoCombustivelAnterior) { _estoqueFisicoCombustivelAnterior = estoqueFisicoCombustivelAnterior; return this; }

        /// <summary>
        /// None of the returned records carries this instance's id, so each gets a default
        /// ObjectId.
        /// </summary>
        public virtual EstoqueFisicoCombustivel Build()
        {
            if (HelperObject.IsNull(_estoqueFisicoCombustivelAnterior)) return new EstoqueFisicoCombustivelInicial(this.Data, this.EmpresaReferencia);
            if (_estoqueFisicoCombustivelAnterior is EstoqueFisicoCombustivelInicial)
            {
                DateTime dataAnterior = _estoqueFisicoCombustivelAnterior.Data;
                return new EstoqueFisicoCombustivel(new DateTime(dataAnterior.Year, dataAnterior.Month, DateTime.DaysInMonth(dataAnterior.Year, dataAnterior.Month)), this.EmpresaReferencia);
            }
            // AddMonths clamps to the target month's length: a previous date of March 31 gives
            // April 30.
            DateTime dataRenovacaoFisico = _estoqueFisicoCombustivelAnterior.Data.AddMonths(1);
            // With a previous date of March 31 and Data of April 10, 10 <= 30, so the result is
            // April 30.
            if (this.Data.Day <= dataRenovacaoFisico.Day) return new EstoqueFisicoCombustivel(dataRenovacaoFisico, this.EmpresaReferencia);
            // This line is reached only when Data's day is greater than the renewal day. A
            // previous date of March 31 with Data of May 31 has day 31 > 30 and month 5 != 4, so
            // the result is April 30.
            if (this.Data.Month != dataRenovacaoFisico.Month) return new EstoqueFisicoCombustivel(dataRenovacaoFisico, this.EmpresaReferencia);
            // With a previous date of Feb 28 and Data of Mar 30, 30 > 28 in the same month, so
            // Data is kept.
            return new EstoqueFisicoCombustivel(this.Data, this.EmpresaReferencia);
        }
    }
}
