/*
 * Builds a HistoricoManifestacaoDestinatario step by step: each Setar method stores one value in a
 * private field and returns the same factory, so calls can be chained in any order, and Criar
 * passes the stored values to the entity's six-argument constructor. A value never set reaches the
 * entity as its type's default, such as null for the strings or DateTime.MinValue for the date.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario
{
    public class HistoricoManifestacaoDestinatarioFactory
    {
        private string _numeroProtocolo;
        private string _usuarioNome; 
        private DateTime _dataHora;
        private SituacaoManifestacaoDestinatario _situacaoManifestacaoDestinatario;
        private string _observacao;
        private string _arquivoXmlNFe;

        public virtual HistoricoManifestacaoDestinatarioFactory SetarNumeroProtocolo(string numeroProtocolo)
        {
            _numeroProtocolo = numeroProtocolo;
            return this;
        }

        public virtual HistoricoManifestacaoDestinatarioFactory SetarUsuario(string usuarioNome)
        {
            _usuarioNome = usuarioNome;
            return this;
        }

        public virtual HistoricoManifestacaoDestinatarioFactory SetarDataHora(DateTime dataHora)
        {
            _dataHora = dataHora;
            return this;
        }

        public virtual HistoricoManifestacaoDestinatarioFactory SetarSituacaoManifestacaoDestinatario(SituacaoManifestacaoDestinatario situacaoManifestacaoDestinatario)
        {
            _situacaoManifestacaoDestinatario = situacaoManifestacaoDestinatario;
            return this;
        }

        public virtual HistoricoManifestacaoDestinatarioFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        public virtual HistoricoManifestacaoDestinatarioFactory SetarArquivoXmlNFe(string arquivoXmlNFe)
        {
            _arquivoXmlNFe = arquivoXmlNFe;
            return this;
        }

        /// <summary>
        /// Checks nothing and builds a new entity on each call; the fields keep their values
        /// afterwards, so a reused factory carries earlier settings into the next entity unless
        /// they are set again.
        /// </summary>
        public virtual HistoricoManifestacaoDestinatario Criar()
        {
            return new HistoricoManifestacaoDestinatario(
                _numeroProtocolo,
                _usuarioNome,
                _dataHora,
                _situacaoManifestacaoDestinatario,
                _observacao,
                _arquivoXmlNFe);
        }
    }
}
