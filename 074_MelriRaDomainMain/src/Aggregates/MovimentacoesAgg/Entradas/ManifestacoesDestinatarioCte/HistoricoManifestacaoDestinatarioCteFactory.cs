/*
 * Assembles a HistoricoManifestacaoDestinatarioCte fluently: each Setar method stores one value
 * and returns the same factory, so calls can be chained in any order before Criar. Unlike
 * ManifestacaoDestinatarioFactory, this factory has no base class and adds no Ativo, Versao or Id.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte
{
    public class HistoricoManifestacaoDestinatarioCteFactory
    {
        private string _numeroProtocolo;
        public virtual HistoricoManifestacaoDestinatarioCteFactory SetarNumeroProtocolo(string numeroProtocolo)
        {
            _numeroProtocolo = numeroProtocolo;
            return this;
        }

        /// <summary>
        /// Holds the user name, which Criar passes as the entry's Usuario.
        /// </summary>
        private string _usuarioNome;
        public virtual HistoricoManifestacaoDestinatarioCteFactory SetarUsuario(string usuarioNome)
        {
            _usuarioNome = usuarioNome;
            return this;
        }

        private DateTime _dataHora;
        public virtual HistoricoManifestacaoDestinatarioCteFactory SetarDataHora(DateTime dataHora)
        {
            _dataHora = dataHora;
            return this;
        }

        /// <summary>
        /// If this is never set, Criar passes the enum's zero value as the situation.
        /// </summary>
        private SituacaoManifestacaoDestinatarioCte _situacaoManifestacaoDestinatarioCte;
        public virtual HistoricoManifestacaoDestinatarioCteFactory SetarSituacaoManifestacaoDestinatario(SituacaoManifestacaoDestinatarioCte situacaoManifestacaoDestinatarioCte)
        {
            _situacaoManifestacaoDestinatarioCte = situacaoManifestacaoDestinatarioCte;
            return this;
        }

        private string _observacao;
        public virtual HistoricoManifestacaoDestinatarioCteFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        private string _arquivoXmlNFe;
        public virtual HistoricoManifestacaoDestinatarioCteFactory SetarArquivoXmlNFe(string arquivoXmlNFe)
        {
            _arquivoXmlNFe = arquivoXmlNFe;
            return this;
        }

        /// <summary>
        /// Passes the stored fields in the constructor's parameter order. Unset fields reach the
        /// entry as null or default values, with no check, and repeated calls create separate but
        /// equal entries.
        /// </summary>
        public virtual HistoricoManifestacaoDestinatarioCte Criar()
        {
            return new HistoricoManifestacaoDestinatarioCte(_numeroProtocolo, _usuarioNome, _dataHora, _situacaoManifestacaoDestinatarioCte, _observacao, _arquivoXmlNFe);
        }
    }
}
