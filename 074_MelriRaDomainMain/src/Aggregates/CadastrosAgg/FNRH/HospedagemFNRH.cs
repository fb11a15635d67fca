/*
 * Represents a stay-level FNRH record. It keeps its period start and end truncated to the minute,
 * along with a grouping reference string. The constructor passes every value to ObjetoFNRH, then
 * overwrites DataInicial and DataFinal with truncated copies. SetarDataInicialDataFinal applies
 * the same truncation later.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.FNRH
{
    public class HospedagemFNRH : ObjetoFNRH
    {
        /// <summary>
        /// Overrides the base period, so reads through an ObjetoFNRH reference return the
        /// minute-truncated values set here.
        /// </summary>
        public override DateTime DataInicial { get; protected set; }
        public override DateTime DataFinal { get; protected set; }
        public virtual string AgrupamentoReferencia { get; protected set; }

        public HospedagemFNRH(bool sincronizado, bool periodoHospedagemAtualizado, ObjectId hospedagemReferencia, ObjectId empresaReferencia, string idFNRH, string idResponsavel, DateTime dataInicial, DateTime dataFinal, int status, int numero, List<string> listaHospedesIds, string erro, string agrupamentoReferencia, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(sincronizado, periodoHospedagemAtualizado, hospedagemReferencia, empresaReferencia, idFNRH, idResponsavel, status, numero, listaHospedesIds, erro, dataInicial, dataFinal, versao, id)
        {            
            // Drops seconds and sub-second ticks, so 14:35:48.120 becomes 14:35:00. No Kind is
            // passed, so the result has DateTimeKind.Unspecified.
            DataInicial = new DateTime(dataInicial.Year, dataInicial.Month, dataInicial.Day, dataInicial.Hour, dataInicial.Minute, 0);
            DataFinal = new DateTime(dataFinal.Year, dataFinal.Month, dataFinal.Day, dataFinal.Hour, dataFinal.Minute, 0);
            AgrupamentoReferencia = agrupamentoReferencia;
        }

        /// <summary>
        /// Returns this so the call can be chained with other setters.
        /// </summary>
        public virtual HospedagemFNRH SetarDataInicialDataFinal(DateTime dataInicial, DateTime dataFinal)
        {
            DataInicial = new DateTime(dataInicial.Year, dataInicial.Month, dataInicial.Day, dataInicial.Hour, dataInicial.Minute, 0);
            DataFinal = new DateTime(dataFinal.Year, dataFinal.Month, dataFinal.Day, dataFinal.Hour, dataFinal.Minute, 0);
            return this;
        }

        public HospedagemFNRH() { }
    }
}
