/*
 * Stores a company reference and a date-time in the UltimaConsultaManifestacaoDestinatario
 * collection, built through a fluent API. Criar returns a blank instance. Each Com method sets its
 * property on the receiver and then returns a fresh copy made by Build, so both the receiver and
 * the returned object carry the new value.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario
{
    [CollectionName("UltimaConsultaManifestacaoDestinatario")]
    public class UltimaConsultaManifestacaoDestinatario : Entity, IEntityEmpresa
    {
        #region Construtores e Destrutores

        private UltimaConsultaManifestacaoDestinatario()
        {
        }

        private UltimaConsultaManifestacaoDestinatario(ObjectId empresaReferencia, DateTime datahora)
        {
            EmpresaReferencia = empresaReferencia;
            DataHora = datahora;
        }

        #endregion

        #region Propriedades Públicas

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Copies only EmpresaReferencia and DataHora through the private constructor, and no other
        /// state of the receiver is passed to the copy.
        /// </summary>
        protected virtual UltimaConsultaManifestacaoDestinatario Build()
        {
            return new UltimaConsultaManifestacaoDestinatario(EmpresaReferencia, DataHora);
        }

        /// <summary>
        /// Both properties start at their defaults, an empty ObjectId and DateTime.MinValue.
        /// </summary>
        public static UltimaConsultaManifestacaoDestinatario Criar()
        {
            return new UltimaConsultaManifestacaoDestinatario();
        }

        public virtual UltimaConsultaManifestacaoDestinatario ComEmpresaReferencia(ObjectId empresaReferencia)
        {
            EmpresaReferencia = empresaReferencia;
            return Build();
        }

        public virtual UltimaConsultaManifestacaoDestinatario ComDataHora(DateTime datahora)
        {
            DataHora = datahora;
            return Build();
        }


        #endregion
    }
}
