/*
 * Holds a company reference and the date and time of a last consultation, stored under the
 * collection name set by the attribute. An instance starts empty from Criar and is filled through
 * ComEmpresaReferencia and ComDataHora. Each of those writes its value onto the current object and
 * then returns a fresh copy built from that object's fields.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte
{
    [CollectionName("UltimaConsultaManifestacaoDestinatarioCte")]
    public class UltimaConsultaManifestacaoDestinatarioCte : Entity, IEntityEmpresa
    {
        private ObjectId _empresaReferencia;
        public virtual ObjectId EmpresaReferencia { get { return _empresaReferencia; } protected set { _empresaReferencia = value; } }

        private System.DateTime _dataHora;
        public virtual System.DateTime DataHora { get { return _dataHora; } protected set { _dataHora = value; } }

        private UltimaConsultaManifestacaoDestinatarioCte() { }

        private UltimaConsultaManifestacaoDestinatarioCte(ObjectId empresaReferencia, System.DateTime datahora)
        {
            EmpresaReferencia = empresaReferencia;
            DataHora = datahora;
        }

        /// <summary>
        /// Copies both current fields into a new instance through the private constructor, so each
        /// step of the chain hands back a different object.
        /// </summary>
        protected virtual UltimaConsultaManifestacaoDestinatarioCte Build()
        {
            return new UltimaConsultaManifestacaoDestinatarioCte(this.EmpresaReferencia, this.DataHora);
        }

        public static UltimaConsultaManifestacaoDestinatarioCte Criar()
        {
            return new UltimaConsultaManifestacaoDestinatarioCte();
        }

        public virtual UltimaConsultaManifestacaoDestinatarioCte ComEmpresaReferencia(ObjectId empresaReferencia)
        {
            this.EmpresaReferencia = empresaReferencia;
            // After this call, both this object and the returned copy hold empresaReferencia.
            return this.Build() as UltimaConsultaManifestacaoDestinatarioCte;
        }

        public virtual UltimaConsultaManifestacaoDestinatarioCte ComDataHora(System.DateTime datahora)
        {
            this.DataHora = datahora;
            // The DataHora set above stays on this object, and the returned copy also carries the
            // EmpresaReferencia set earlier.
            return this.Build() as UltimaConsultaManifestacaoDestinatarioCte;
        }
    }
}
