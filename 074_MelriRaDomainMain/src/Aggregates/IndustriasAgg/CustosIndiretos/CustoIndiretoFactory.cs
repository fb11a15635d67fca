/*
 * CustoIndiretoFactory is a fluent builder for CustoIndireto. Each setter returns the same
 * instance, and Criar adds Ativo, Versao and Id from the base factory. Unlike CustoFactory, it
 * converts the company reference as soon as it is set.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.CustosIndiretos
{
    public class CustoIndiretoFactory : FactoryEntityBase<CustoIndiretoFactory>
    {
        private ObjectId _empresaReferencia;
        private DateTime _dataReferencia;
        private IEnumerable<ItemCustoIndireto> _incidenciasCustoIndireto;

        public virtual CustoIndiretoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The text is parsed right away, so Criar only receives the resulting ObjectId.
            this._empresaReferencia = empresaReferencia.TryParseReferencia();
            return this;
        }

        public virtual CustoIndiretoFactory SetarDataReferencia(DateTime dataReferencia)
        {
            // The full date is stored here, and the CustoIndireto constructor reduces it to the
            // month.
            this._dataReferencia = dataReferencia;
            return this;
        }

        public virtual CustoIndiretoFactory SetarIncidenciasCustoIndireto(IEnumerable<ItemCustoIndireto> incidenciasCutoIndireto)
        {
            _incidenciasCustoIndireto = incidenciasCutoIndireto;

            return this;
        }

        public virtual CustoIndireto Criar()
        {
            // If SetarEmpresaReferencia was never called, the reference is a default ObjectId, and
            // the constructor's assertion rejects it.
            return new CustoIndireto(_empresaReferencia, _dataReferencia, _incidenciasCustoIndireto, Ativo, Versao, Id);
        }
    }
}
