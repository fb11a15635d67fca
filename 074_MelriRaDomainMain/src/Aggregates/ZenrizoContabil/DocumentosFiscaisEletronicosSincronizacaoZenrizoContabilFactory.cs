/*
 * Builds synchronization records for electronic fiscal documents: chained setters collect the
 * values, and Criar uses two flags to choose which of three record types to create. Every branch
 * passes the same arguments, namely the base factory's Sincronizado, Versao and Id plus the stored
 * references, number, date, access key, model and status. A setter called twice keeps its last
 * value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoContabil
{
    public class DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory : ObjetoZenrizoContabilFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory> 
    {
        #region Atributos

        /// <summary>
        /// Until their setter runs, these fields keep their type defaults: default(ObjectId) for
        /// references, 0 for the number, DateTime.MinValue for the date and null for strings.
        /// </summary>
        private ObjectId _movimentacaoReferencia;
        private ObjectId _empresaReferencia;        
        /// <summary>
        /// Criar checks this flag before _isConhecimentoTransporteEletronico, so it wins when both
        /// are true.
        /// </summary>
        private bool _isMovimentacao;
        private bool _isConhecimentoTransporteEletronico;
        private DateTime _data;        
        private long _numero;
        private string _chaveAcesso;
        private string _modelo;                
        private bool _isManifestoEletronicoDocumentoFiscal;
        /// <summary>
        /// Stays at the enum's zero value unless SetarStatusObjetoZenrizoContabil is called.
        /// </summary>
        private StatusObjetoZenrizoContabil _statusObjetoZenrizoContabil;

        #endregion

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            _movimentacaoReferencia = movimentacaoReferencia;

            return this;
        }

        /// <summary>
        /// The number is stored as given, with no range or sign check.
        /// </summary>
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarNumero(long numero)
        {
            _numero = numero;

            return this;
        }

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarData(DateTime data)
        {
            _data = data;

            return this;
        }

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarChaveAcesso(string chaveAcesso)
        {
            _chaveAcesso = chaveAcesso;

            return this;
        }

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarModelo(string modelo)
        {
            _modelo = modelo;

            return this;
        }

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;

            return this;
        }

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarIsConhecimentoTransporteEletronico(bool isConhecimentoTransporteEletronico)
        {
            _isConhecimentoTransporteEletronico = isConhecimentoTransporteEletronico;

            return this;
        }

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarIsManifestoEletronicoDocumentoFiscal(bool isManifestoEletronicoDocumentoFiscal)
        {
            _isManifestoEletronicoDocumentoFiscal = isManifestoEletronicoDocumentoFiscal;

            return this;
        }

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarIsMovimentacao(bool isMovimentacao)
        {
            _isMovimentacao = isMovimentacao;

            return this;
        }

        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoContabilFactory SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil statusObjetoZenrizoContabil)
        {
            _statusObjetoZenrizoContabil = statusObjetoZenrizoContabil;

            return this;
        }

        /// <summary>
        /// Criar chooses the record type in fixed order: a movement record if _isMovimentacao is
        /// true, otherwise a transport document record if its flag is true, otherwise a manifest
        /// record. For example, both flags true gives MovimentacaoSincronizacaoZenrizoContabil, and
        /// both false gives ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil.
        /// </summary>
        public virtual ObjetoZenrizoContabil Criar()
        {
            if (_isMovimentacao)
            {
                // The arguments are the same in every branch; only the type that is created
                // differs.
                return new MovimentacaoSincronizacaoZenrizoContabil(this.Sincronizado, _movimentacaoReferencia,
                _empresaReferencia, _numero, _data, _chaveAcesso,
                _modelo, _statusObjetoZenrizoContabil, this.Versao, this.Id);
            }
            if (_isConhecimentoTransporteEletronico)
            {
                return new ConhecimentoTransporteEletronicoSincronizacaoZenrizoContabil(this.Sincronizado, _movimentacaoReferencia,_empresaReferencia, _numero, _data, _chaveAcesso,
                _modelo, _statusObjetoZenrizoContabil, this.Versao, this.Id);
            }
            // This is the fallback when neither checked flag is true, so a builder with no flags
            // set still produces a manifest record.
            return new ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil(this.Sincronizado, _movimentacaoReferencia,
                _empresaReferencia, _numero, _data, _chaveAcesso,
                _modelo, _statusObjetoZenrizoContabil, this.Versao, this.Id);
        }
    }
}
