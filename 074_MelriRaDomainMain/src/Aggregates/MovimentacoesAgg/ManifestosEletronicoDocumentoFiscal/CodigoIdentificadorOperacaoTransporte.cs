/*
 * Holds the identifiers returned for a transport operation tied to a company and a manifest
 * reference, plus optional cancellation and closing data, and assembles them with a fluent
 * builder. Criar yields an empty instance through the parameterless constructor. The Com methods
 * change that same instance and return it for chaining. Build then copies the core fields,
 * together with the inherited Versao and Id, into a new instance through the full constructor.
 * Cancellation and closing data are set separately by the ComDados methods on whichever instance
 * they are called on.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal {
    [CollectionName("CodigosIdentificadoresOperacoesTransporte")]
    public class CodigoIdentificadorOperacaoTransporte : EntityVersao, IEntityEmpresa {
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual string ManifestoEletronicoDocumentoFiscalReferencia { get; protected set; }
        /// <summary>
        /// Unlike the Com methods, this returns the assigned string rather than the instance, so it
        /// cannot be chained; it changes the reference in place.
        /// </summary>
        public virtual string SetarManifestoEletronicoDocumentoFiscalReferencia(string manifestoEletronicoDocumentoFiscalReferencia) { return ManifestoEletronicoDocumentoFiscalReferencia = manifestoEletronicoDocumentoFiscalReferencia; }
        public virtual string IdOperacaoTransporte { get; protected set; }
        public virtual string CodigoIdentificacaoOperacao { get; protected set; }
        public virtual string CodigoVerificador { get; protected set; }
        public virtual string Protocolo { get; protected set; }
        public virtual string Codigo { get; protected set; }

        public virtual TipoOperacao TipoOperacao { get; protected set; }

        public virtual string CodigoIdentificacaoOperacaoCancelamento { get; protected set; }
        /// <summary>
        /// Holds DateTime's default value until ComDadosCancelamento sets it, and DataEncerramento
        /// likewise stays at the default until ComDadosEncerramento runs.
        /// </summary>
        public virtual DateTime DataCancelamento { get; protected set; }
        public virtual string ProtocoloCancelamento { get; protected set; }
        public virtual string CodigoCancelamento { get; protected set; }
        public virtual string MotivoCancelamento { get; protected set; }

        public virtual string CodigoIdentificacaoOperacaoEncerramento { get; protected set; }
        public virtual DateTime DataEncerramento { get; protected set; }
        public virtual string ProtocoloEncerramento { get; protected set; }
        public virtual string CodigoEncerramento { get; protected set; }
        /// <summary>
        /// Writes all five cancellation fields at once, overwriting any earlier values, and returns
        /// the same instance. Call it on the built object, because Build does not copy these fields
        /// into the new instance.
        /// </summary>
        public virtual CodigoIdentificadorOperacaoTransporte ComDadosCancelamento(string codigoIdentificacaoOperacaoCancelamento, DateTime dataCancelamento, string protocoloCancelamento, string codigoCancelamento, string motivoCancelamento) {
            CodigoIdentificacaoOperacaoCancelamento = codigoIdentificacaoOperacaoCancelamento;
            DataCancelamento = dataCancelamento;
            ProtocoloCancelamento = protocoloCancelamento;
            CodigoCancelamento = codigoCancelamento;
            MotivoCancelamento = motivoCancelamento;
            return this;
        }
        /// <summary>
        /// Follows the same pattern as ComDadosCancelamento for the four closing fields; there is
        /// no closing reason among them.
        /// </summary>
        public virtual CodigoIdentificadorOperacaoTransporte ComDadosEncerramento(string codigoIdentificacaoOperacaoEncerramento, DateTime dataEncerramento, string protocoloEncerramento, string codigoEncerramento) {
            CodigoIdentificacaoOperacaoEncerramento = codigoIdentificacaoOperacaoEncerramento;
            DataEncerramento = dataEncerramento;
            ProtocoloEncerramento = protocoloEncerramento;
            CodigoEncerramento = codigoEncerramento;
            return this;
        }
                                
        /// <summary>
        /// Used only by Criar to start an empty builder instance, so every property keeps its type
        /// default until a Com method sets it.
        /// </summary>
        private CodigoIdentificadorOperacaoTransporte() {
        }
        /// <summary>
        /// Assigns the eight core fields only, leaving cancellation and closing data at their
        /// defaults; versao and id go to the base constructor and take their type defaults when
        /// omitted.
        /// </summary>
        private CodigoIdentificadorOperacaoTransporte(ObjectId empresaReferencia, string manifestoEletronicoDocumentoFiscalReferencia, string idOperacaoTransporte, string codigoIdentificacaoOperacao, string codigoVerificador, string protocolo, string codigo, TipoOperacao tipoOperacao, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(versao, id) {
            EmpresaReferencia = empresaReferencia;
            ManifestoEletronicoDocumentoFiscalReferencia = manifestoEletronicoDocumentoFiscalReferencia;
            IdOperacaoTransporte = idOperacaoTransporte;
            CodigoIdentificacaoOperacao = codigoIdentificacaoOperacao;
            CodigoVerificador = codigoVerificador;
            Protocolo = protocolo;
            Codigo = codigo;
            TipoOperacao = tipoOperacao;
        }
        
        /// <summary>
        /// Entry point of the builder: chain the Com methods on the returned instance, then call
        /// Build to get the finished object.
        /// </summary>
        public static CodigoIdentificadorOperacaoTransporte Criar() {
            return new CodigoIdentificadorOperacaoTransporte();
        }

        public virtual CodigoIdentificadorOperacaoTransporte ComEmpresaReferencia(ObjectId empresaReferencia) {
            EmpresaReferencia = empresaReferencia;
            return this;
        }

        public virtual CodigoIdentificadorOperacaoTransporte ComManifestoEletronicoDocumentoFiscalReferencia(string manifestoEletronicoDocumentoFiscalReferencia) {
            ManifestoEletronicoDocumentoFiscalReferencia = manifestoEletronicoDocumentoFiscalReferencia;
            return this;
        }

        public virtual CodigoIdentificadorOperacaoTransporte ComIdOperacaoTransporte(string idOperacaoTransporte) {
            IdOperacaoTransporte = idOperacaoTransporte;
            return this;
        }

        public virtual CodigoIdentificadorOperacaoTransporte ComCodigoIdentificacaoOperacao(string codigoIdentificacaoOperacao) {
            CodigoIdentificacaoOperacao = codigoIdentificacaoOperacao;
            return this;
        }

        public virtual CodigoIdentificadorOperacaoTransporte ComCodigoVerificador(string codigoVerificador) {
            CodigoVerificador = codigoVerificador;
            return this;
        }

        public virtual CodigoIdentificadorOperacaoTransporte ComProtocolo(string protocolo) {
            Protocolo = protocolo;
            return this;
        }

        public virtual CodigoIdentificadorOperacaoTransporte ComCodigo(string codigo) {
            Codigo = codigo;
            return this;
        }

        public virtual CodigoIdentificadorOperacaoTransporte ComTipoOperacao(TipoOperacao tipoOperacao) {
            TipoOperacao = tipoOperacao;
            return this;
        }

        /// <summary>
        /// Returns a separate instance, so later Com calls on the builder do not change it. For
        /// example, Criar().ComCodigo("X").Build() gives a new object whose Codigo is X and whose
        /// cancellation and closing fields are defaults. Versao and Id come from the builder's
        /// inherited state, which no Com method sets.
        /// </summary>
        public virtual CodigoIdentificadorOperacaoTransporte Build() {
            return new CodigoIdentificadorOperacaoTransporte(EmpresaReferencia, ManifestoEletronicoDocumentoFiscalReferencia, IdOperacaoTransporte, CodigoIdentificacaoOperacao, CodigoVerificador, Protocolo, Codigo, TipoOperacao, Versao, Id);
        }
        
    }

}
