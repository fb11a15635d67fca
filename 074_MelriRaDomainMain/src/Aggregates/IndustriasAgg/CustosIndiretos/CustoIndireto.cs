/*
 * CustoIndireto records one company's indirect cost items for one month. The constructor rejects a
 * default or empty company reference and stores the date as the first day of its month. It also
 * adds a month-year search key, which lets this entity be filtered per month both by that key and
 * by CustoIndiretoSpecificatin's range query.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos
{
    [CollectionName("CustosIndiretos")]
    public class CustoIndireto : Entity, IEntityEmpresa
    {
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual DateTime DataReferencia { get; protected set; }
        public virtual IEnumerable<ItemCustoIndireto> IncidenciasCustoIndireto { get; protected set; }

        public CustoIndireto(ObjectId empresaReferencia, DateTime dataReferencia, IEnumerable<ItemCustoIndireto> incidenciasCustoIndireto,
            bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(),
                           string.Format(Resources.Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            // The day and time of day are dropped. A value from the 17th at 14:00 becomes the 1st
            // at midnight of the same month and year.
            DataReferencia = new DateTime(dataReferencia.Year, dataReferencia.Month, 1);
            IncidenciasCustoIndireto = incidenciasCustoIndireto;

            // The format gives a two-digit month followed by a four-digit year. It is built from
            // the raw argument, but that has the same month and year as the stored value.
            AdicionarInformacaoPesquisa(dataReferencia.ToString("MMyyyy"));
        }

        public CustoIndireto()
        {
        }
    }
}
