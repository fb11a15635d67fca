/*
 * Builder that collects values through chained Setar calls and hands them to the full
 * ManifestacaoDestinatarioCte constructor in Criar, adding the base factory's Ativo, Versao and
 * Id. Any value that is not set reaches the constructor as its type's default.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte
{
    #region ManifestacaoDestinatarioCteFactory
    public class ManifestacaoDestinatarioCteFactory : FactoryEntityBase<ManifestacaoDestinatarioCteFactory>
    {
        #region Atributos
        private string _chaveAcesso;
        private string _cnpj;
        private string _razaoSocial;
        private string _ie;
        private DateTime _dataHoraEmissao;
        private decimal _valorTotal;
        private DateTime _dataHoraAutorizacao;
        private ObjectId _empresaReferencia;
        /// <summary>
        /// When this is left unset, null is passed on to the entity constructor.
        /// </summary>
        private IEnumerable<HistoricoManifestacaoDestinatarioCte> _historicos;
        #endregion

        #region Sets
        public virtual ManifestacaoDestinatarioCteFactory SetarChaveAcesso(string chaveAcesso)
        {
            _chaveAcesso = chaveAcesso;
            return this;
        }

        public virtual ManifestacaoDestinatarioCteFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public virtual ManifestacaoDestinatarioCteFactory SetarRazaoSocial(string razaoSocial)
        {
            _razaoSocial = razaoSocial;
            return this;
        }

        public virtual ManifestacaoDestinatarioCteFactory SetarIe(string ie)
        {
            _ie = ie;
            return this;
        }

        public virtual ManifestacaoDestinatarioCteFactory SetarDataHoraEmissao(DateTime dataHoraEmissao)
        {
            _dataHoraEmissao = dataHoraEmissao;
            return this;
        }

        public virtual ManifestacaoDestinatarioCteFactory SetarValorTotal(decimal valorTotal)
        {
            _valorTotal = valorTotal;
            return this;
        }

        public virtual ManifestacaoDestinatarioCteFactory SetarDataHoraAutorizacao(DateTime dataHoraAutorizacao)
        {
            _dataHoraAutorizacao = dataHoraAutorizacao;
            return this;
        }

        /// <summary>
        /// Parse failure raises no error. The field always takes whatever TryParse writes to its
        /// out argument, which replaces any earlier value.
        /// </summary>
        public virtual ManifestacaoDestinatarioCteFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);
            return this;
        }

        public virtual ManifestacaoDestinatarioCteFactory AdicionarHistoricosManifestacaoDestinatario(
            IEnumerable<HistoricoManifestacaoDestinatarioCte> historicos)
        {
            _historicos = historicos;
            return this;
        }
        #endregion

        #region Criar
        /// <summary>
        /// Each call builds a new entity from the current field values, so the factory can be
        /// reused. SetarRazaoSocial must have been given a non-null value first, because the
        /// constructor splits RazaoSocial.
        /// </summary>
        public virtual ManifestacaoDestinatarioCte Criar()
            => new ManifestacaoDestinatarioCte(_chaveAcesso, _cnpj, _razaoSocial, _ie, _dataHoraEmissao, _valorTotal,
                _dataHoraAutorizacao, _empresaReferencia, _historicos,
                Ativo, Versao, Id);
        #endregion
    }
    #endregion
}
