/*
 * Fluent factory that collects the fields of an electronic fiscal document sync record. In Criar
 * it picks which ObjetoZenrizoDominio subtype to build from three flags. Sincronizado, Versao and
 * Id come from the ObjetoZenrizoDominioFactory base, and the rest come from the Setar methods
 * here, none of which validate. Set the fields and flags first, then call Criar. Fields are not
 * cleared afterwards, so a reused instance carries earlier values into the next record.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoDominio
{
    public class DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory : ObjetoZenrizoDominioFactory<DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory>
    {
        /// <summary>
        /// Source document id. If it is never set it stays ObjectId.Empty, which the transport
        /// document constructor rejects.
        /// </summary>
        private ObjectId referencia;
        private ObjectId empresaReferencia;
        /// <summary>
        /// Criar reads isMovimentacao, isConhecimentoTransporteEletronico and
        /// isManifestoEletronicoDocumentoFiscal in that order, and the first true one wins.
        /// </summary>
        private bool isMovimentacao;
        private bool isConhecimentoTransporteEletronico;
        private DateTime data;
        private long numero;
        private string chaveAcesso;
        private string modelo;
        private bool isManifestoEletronicoDocumentoFiscal;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarReferencia(ObjectId referencia)
        {
            this.referencia = referencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarNumero(long numero)
        {
            this.numero = numero;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarData(DateTime data)
        {
            this.data = data;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarChaveAcesso(string chaveAcesso)
        {
            this.chaveAcesso = chaveAcesso;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarModelo(string modelo)
        {
            this.modelo = modelo;
            return this;
        }

        /// <summary>
        /// Takes an ObjectId directly, unlike the string-parsing setter on
        /// ObjetoDispararEventoBuilder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            this.empresaReferencia = empresaReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarIsConhecimentoTransporteEletronico(bool isConhecimentoTransporteEletronico)
        {
            this.isConhecimentoTransporteEletronico = isConhecimentoTransporteEletronico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarIsManifestoEletronicoDocumentoFiscal(bool isManifestoEletronicoDocumentoFiscal)
        {
            this.isManifestoEletronicoDocumentoFiscal = isManifestoEletronicoDocumentoFiscal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DocumentosFiscaisEletronicosSincronizacaoZenrizoDominioFactory SetarIsMovimentacao(bool isMovimentacao)
        {
            this.isMovimentacao = isMovimentacao;
            return this;
        }

        /// <summary>
        /// Returns the base type, so callers must check or cast to reach subtype properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoZenrizoDominio Criar()
        {
            // The earliest flag wins. With isMovimentacao and isConhecimentoTransporteEletronico
            // both true, a MovimentacaoSincronizacaoZenrizoDominio is built and the other flag is
            // ignored.
            if (this.isMovimentacao)
            {
                return new MovimentacaoSincronizacaoZenrizoDominio
                    (
                        this.Sincronizado,
                        this.referencia,
                        this.empresaReferencia,
                        this.numero,
                        this.data,
                        this.chaveAcesso,
                        this.modelo,
                        this.Versao,
                        this.Id
                    );
            }
            // Reached only when isMovimentacao is false. This constructor throws
            // ArgumentNullException if referencia was never set.
            if (this.isConhecimentoTransporteEletronico)
            {
                return new ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio
                (
                    this.Sincronizado,
                    this.referencia,
                    this.empresaReferencia,
                    this.numero,
                    this.data,
                    this.chaveAcesso,
                    this.modelo,
                    this.Versao,
                    this.Id
                );
            }
            // Reached only when the first two flags are false. It gets the same nine arguments in
            // the same order as the other document types.
            if (this.isManifestoEletronicoDocumentoFiscal)
            {
                return new ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoDominio
                (
                    this.Sincronizado,
                    this.referencia,
                    this.empresaReferencia,
                    this.numero,
                    this.data,
                    this.chaveAcesso,
                    this.modelo,
                    this.Versao,
                    this.Id
                );
            }
            // With no flag set, the fallback is a Parcelas record built from only the sync flag,
            // company, version and id. Any referencia, numero, data, chaveAcesso and modelo set on
            // this factory are dropped.
            return
                new ParcelasSincronizacaoZenrizoDominio
                (
                    this.Sincronizado,
                    this.empresaReferencia,
                    this.Versao,
                    this.Id
                );
        }
    }
}
