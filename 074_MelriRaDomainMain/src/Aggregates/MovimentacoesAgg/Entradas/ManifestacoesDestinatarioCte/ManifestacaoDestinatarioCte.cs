/*
 * Represents a document entry identified by an access key, with issuer data, values, a company
 * reference and a list of history entries. Each history entry records a status, user and
 * timestamp. The list is always read sorted by DataHora; the latest entry gives Historico and the
 * last XmlImportado or CompraCancelada entry gives XmlImportado. Situacao changes only through
 * AdicionarHistorico and decides the statuses offered next. The full constructor also feeds the
 * access key, each word of RazaoSocial and a number taken from the key into the search information
 * kept by the base Entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Factory;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte
{
    [CollectionName("ManifestacaoDestinatarioCte")]
    public class ManifestacaoDestinatarioCte : Entity, IEntityEmpresa
    {
        #region Constructors
        /// <summary>
        /// The list must exist before AddRange, and the search terms are added last because
        /// AdicionarCamposNaInformacaoPesquisa reads ChaveAcesso. RazaoSocial must not be null
        /// here, since Split is called on it.
        /// </summary>
        public ManifestacaoDestinatarioCte(string chaveAcesso, string cnpj, string razaoSocial, string ie,
            DateTime dataHoraEmissao, decimal valorTotal, DateTime dataHoraAutorizacao, ObjectId empresaReferencia,
            IEnumerable<HistoricoManifestacaoDestinatarioCte> historicos, bool ativo, TimeSpan versao, ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            _historicos = new List<HistoricoManifestacaoDestinatarioCte>();

            ChaveAcesso = chaveAcesso;
            Cnpj = cnpj;
            RazaoSocial = razaoSocial;
            Ie = ie;
            DataHoraEmissao = dataHoraEmissao;
            ValorTotal = valorTotal;
            DataHoraAutorizacao = dataHoraAutorizacao;
            EmpresaReferencia = empresaReferencia;
            _historicos.AddRange(historicos.ToListEmptyWhenNull());

            AdicionarInformacaoPesquisa(ChaveAcesso);
            // Split with no arguments breaks on whitespace, so a RazaoSocial of two words adds two
            // search terms.
            AdicionarInformacaoPesquisa(RazaoSocial.Split());
            AdicionarCamposNaInformacaoPesquisa();
        }

        /// <summary>
        /// Leaves every property at its default and adds no search information; only the history
        /// list is created, so adding history still works.
        /// </summary>
        public ManifestacaoDestinatarioCte()
        {
            _historicos = new List<HistoricoManifestacaoDestinatarioCte>();
        }
        #endregion

        #region Propriedades
        public virtual string ChaveAcesso { get; protected set; }
        public virtual string Cnpj { get; protected set; }
        public virtual string RazaoSocial { get; protected set; }
        public virtual string Ie { get; protected set; }
        public virtual DateTime DataHoraEmissao { get; protected set; }
        public virtual decimal ValorTotal { get; protected set; }
        public virtual DateTime DataHoraAutorizacao { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual SituacaoManifestacaoDestinatarioCte Situacao { get; protected set; }

        /// <summary>
        /// Only the most recent entry that is either an import or a cancellation counts. For
        /// example, an import followed later by a cancellation gives false, and a cancellation
        /// followed later by a new import gives true. With neither kind of entry, the result is
        /// false.
        /// </summary>
        public virtual bool XmlImportado
        {
            get
            {
                var historico =
                    Historicos.Where(x =>
                            x.Situacao.Is<XmlImportado>() ||
                            x.Situacao.Is<CompraCancelada>())
                        .OrderByDescending(x => x.DataHora).ToListEmptyWhenNull().FirstOrDefault();

                if (historico == null)
                    return false;

                return historico.Situacao.Is<XmlImportado>();
            }
        }

        public virtual IEnumerable<SituacaoManifestacaoDestinatarioCte> SituacoesDisponiveis
        {
            get
            {
                var resultado = new List<SituacaoManifestacaoDestinatarioCte>();

                // A null Situacao falls to the default branch, as does any code other than 1 or 2.
                // Code 2 offers nothing, and code 1 offers only the cancelling status.
                switch (Situacao?.Codigo)
                {
                    case 2:
                        break;
                    case 1:
                        resultado.Add(new CancelarServicoEmDesacordo());
                        break;
                    default:
                        resultado.Add(new ServicoEmDesacordo());
                        break;
                }

                return resultado;
            }
        }

        private List<HistoricoManifestacaoDestinatarioCte> _historicos;
        /// <summary>
        /// Historicos is sorted by DataHora, so this is the entry with the latest timestamp, not
        /// the one added last. Between entries with equal timestamps, the one added later wins,
        /// because OrderBy keeps insertion order.
        /// </summary>
        public virtual HistoricoManifestacaoDestinatarioCte Historico => Historicos.LastOrDefault();

        public virtual IEnumerable<HistoricoManifestacaoDestinatarioCte> Historicos
        {
            // The sort runs again on every read; the stored list keeps insertion order.
            get { return _historicos.OrderBy(x => x.DataHora); }
            // Replaces the stored entries with a new list built from the value.
            protected set { _historicos = value.ToList(); }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Situacao is set from the argument, not from the latest entry by date. A back-dated event
        /// therefore changes Situacao without becoming Historico.
        /// </summary>
        public virtual void AdicionarHistorico(SituacaoManifestacaoDestinatarioCte situacao, string usuario,
            DateTime dataHoraRegistroEvento, string observacao, string numeroProtoloco = null, string arquivoXmlCte = null)
        {
            _historicos.Add(
                FluentFactory<HistoricoManifestacaoDestinatarioCteFactory>.Init()
                    .SetarSituacaoManifestacaoDestinatario(situacao)
                    .SetarUsuario(usuario)
                    .SetarDataHora(dataHoraRegistroEvento)
                    .SetarObservacao(observacao)
                    .SetarNumeroProtocolo(numeroProtoloco)
                    .SetarArquivoXmlNFe(arquivoXmlCte)
                    .Criar());

            Situacao = situacao;
        }

        /// <summary>
        /// Records an entry without touching Situacao and without a protocol number, so
        /// SituacoesDisponiveis stays as it was.
        /// </summary>
        public virtual void AdicionarHistoricoSemAlterarSituacao(SituacaoManifestacaoDestinatarioCte situacao, string usuario,
            DateTime dataHoraRegistroEvento, string observacao, string arquivoXmlCte = null)
        {
            _historicos.Add(
                FluentFactory<HistoricoManifestacaoDestinatarioCteFactory>.Init()
                    .SetarSituacaoManifestacaoDestinatario(situacao)
                    .SetarUsuario(usuario)
                    .SetarDataHora(dataHoraRegistroEvento)
                    .SetarObservacao(observacao)
                    .SetarArquivoXmlNFe(arquivoXmlCte)
                    .Criar());
        }

        /// <summary>
        /// Does nothing when the key is null or empty, or when the extracted part is empty.
        /// Otherwise the term added is the ToString of the int that ToInt returns, not the
        /// extracted text itself. It returns this so calls can be chained.
        /// </summary>
        public virtual ManifestacaoDestinatarioCte AdicionarCamposNaInformacaoPesquisa()
        {
            if (string.IsNullOrEmpty(ChaveAcesso)) 
                return this;

            var acesso = ChaveAcesso.CopiarTexto(25, 9, true);
            if (string.IsNullOrEmpty(acesso))
                return this;

            AdicionarInformacaoPesquisa(acesso.ToInt().ToString());

            return this;
        }
        #endregion
    }
}
