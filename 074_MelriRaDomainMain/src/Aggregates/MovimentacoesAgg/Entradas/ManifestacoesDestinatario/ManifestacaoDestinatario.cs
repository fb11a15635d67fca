/*
 * Represents a stored record, identified by an access key, holding the counterpart's identifiers
 * and name, the emission and authorization times, a total value, a company reference, the current
 * situation and a history of situation events. The constructor sets every property and then
 * registers search terms with the base entity: the access key, each word of the name, and a number
 * cut from the key. AdicionarHistorico both logs an event and moves Situacao to it,
 * AdicionarHistoricoSemAlterarSituacao only logs, and SetarSituacao only moves.
 * SituacoesDisponiveis offers the next choices from the current situation code, while XmlImportado
 * and Historico read the history sorted by time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario
{
    [CollectionName("ManifestacaoDestinatario")]
    public class ManifestacaoDestinatario : Entity, IEntityEmpresa
    {
        #region Attributes

        /// <summary>
        /// Kept in insertion order; the Historicos getter sorts by DataHora on every read, so
        /// readers never see this raw order.
        /// </summary>
        private List<HistoricoManifestacaoDestinatario> _historicos;
        private string _chaveAcesso;
        private string _cnpj;
        private string _cpf;
        private string _razaoSocial;
        private string _ie;
        private DateTime _dataHoraEmissao;
        private decimal _valorTotal;
        private DateTime _dataHoraAutorizacao;
        private ObjectId _empresaReferencia;
        private SituacaoManifestacaoDestinatario _situacao;
        private int _tipoOperacao;

        #endregion

        #region Constructors

        public ManifestacaoDestinatario(
            string chaveAcesso,
            string cnpj,
            string cpf,
            string razaoSocial,
            string ie,
            DateTime dataHoraEmissao,
            decimal valorTotal,
            DateTime dataHoraAutorizacao,
            ObjectId empresaReferencia,
            IEnumerable<HistoricoManifestacaoDestinatario> historicos, 
            int tipoOperacao,
            bool ativo,
            TimeSpan versao,
            ObjectId id = new ObjectId()) : base(ativo, versao, id)
        {
            // The list is created before any property is set, and the incoming events are appended
            // after the scalar fields so the entity is complete before search terms are built.
            _historicos = new List<HistoricoManifestacaoDestinatario>();
            ChaveAcesso = chaveAcesso;
            Cnpj = cnpj;
            Cpf = cpf;
            RazaoSocial = razaoSocial;
            Ie = ie;
            DataHoraEmissao = dataHoraEmissao;
            ValorTotal = valorTotal;
            DataHoraAutorizacao = dataHoraAutorizacao;
            EmpresaReferencia = empresaReferencia;
            TipoOperacao = tipoOperacao;
            _historicos.AddRange(historicos.ToListEmptyWhenNull());
            // Search terms come last because they read the properties just assigned; moving these
            // calls above the assignments would index nulls.
            AdicionarInformacaoPesquisa(ChaveAcesso);
            // Split with no arguments breaks on whitespace, so each word of the name is indexed
            // separately; RazaoSocial must be non-null at this point.
            AdicionarInformacaoPesquisa(RazaoSocial.Split());
            AdicionarCamposNaInformacaoPesquisa();
        }

        #endregion

        #region Properties

        public virtual string ChaveAcesso { get => _chaveAcesso; protected set => _chaveAcesso = value; }
        public virtual string Cnpj { get => _cnpj; protected set => _cnpj = value; }
        public virtual string Cpf { get => _cpf; protected set => _cpf = value; }
        public virtual string RazaoSocial { get => _razaoSocial; protected set => _razaoSocial = value; }
        public virtual string Ie { get => _ie; protected set => _ie = value; }
        public virtual DateTime DataHoraEmissao { get => _dataHoraEmissao; protected set => _dataHoraEmissao = value; }
        public virtual decimal ValorTotal { get => _valorTotal; protected set => _valorTotal = value; }
        public virtual DateTime DataHoraAutorizacao { get => _dataHoraAutorizacao; protected set => _dataHoraAutorizacao = value; }
        public virtual ObjectId EmpresaReferencia { get => _empresaReferencia; protected set => _empresaReferencia = value; }
        public virtual SituacaoManifestacaoDestinatario Situacao { get => _situacao; protected set => _situacao = value; }
        public virtual int TipoOperacao
        {
            get => _tipoOperacao;
            protected set => _tipoOperacao = value;
        }

        /// <summary>
        /// Changes the current situation without adding a history entry, unlike AdicionarHistorico.
        /// </summary>
        public virtual void SetarSituacao(SituacaoManifestacaoDestinatario situacao)
        {
            Situacao = situacao;
        }

        /// <summary>
        /// Only import and cancelled-purchase events count, and the newest of them decides: an
        /// import followed later by a cancellation gives false, a cancellation followed by a new
        /// import gives true, and no such events gives false through the null-coalescing fallback.
        /// </summary>
        public virtual bool XmlImportado =>
            Historicos.Where(x =>
                    x.Situacao.Is<XmlImportado>() ||
                    x.Situacao.Is<CompraCancelada>())
                .OrderByDescending(x => x.DataHora)
                .ToListEmptyWhenNull()
                .FirstOrDefault()?.Situacao.Is<XmlImportado>() ?? false;

        public virtual IEnumerable<SituacaoManifestacaoDestinatario> SituacoesDisponiveis
        {
            get
            {
                var situacoesDisponiveis = new List<SituacaoManifestacaoDestinatario>();
                // A null Situacao yields a null code and falls to the default branch, as does any
                // code other than 2, 3, 4 or 5; for example code 4 offers only ConfirmadaOperacao
                // and OperacaoNaoRealizada.
                switch (Situacao?.Codigo)
                {
                    case 3:
                        situacoesDisponiveis.Add(new ConfirmadaOperacao());
                        situacoesDisponiveis.Add(new DesconhecidaOperacao());
                        situacoesDisponiveis.Add(new OperacaoNaoRealizada());
                        break;
                    case 4:
                        situacoesDisponiveis.Add(new ConfirmadaOperacao());
                        situacoesDisponiveis.Add(new OperacaoNaoRealizada());
                        break;
                    case 2:
                        situacoesDisponiveis.Add(new DownloadXml());
                        situacoesDisponiveis.Add(new OperacaoNaoRealizada());
                        situacoesDisponiveis.Add(new DesconhecidaOperacao());
                        break;
                    case 5:
                        situacoesDisponiveis.Add(new ConfirmadaOperacao());
                        situacoesDisponiveis.Add(new DesconhecidaOperacao());
                        break;
                    default:
                        situacoesDisponiveis.Add(new CienciaOperacao());
                        situacoesDisponiveis.Add(new ConfirmadaOperacao());
                        situacoesDisponiveis.Add(new DesconhecidaOperacao());
                        situacoesDisponiveis.Add(new OperacaoNaoRealizada());
                        break;
                }
                // A fresh list with new situation instances is built on every read, so callers can
                // change it without affecting the entity.
                return situacoesDisponiveis;
            }
        }

        /// <summary>
        /// Because Historicos is sorted by DataHora, this is the latest event by time, not the last
        /// one added; it is null when there is no history.
        /// </summary>
        public virtual HistoricoManifestacaoDestinatario Historico => Historicos.LastOrDefault(); 

        public virtual IEnumerable<HistoricoManifestacaoDestinatario> Historicos
        {
            get => _historicos.OrderBy(x => x.DataHora);
            // The assigned sequence is copied into a new list, so later changes to the caller's
            // collection do not reach the entity; a null value throws.
            protected set => _historicos = value.ToList();
        }

        #endregion

        #region Methods

        #region Public

        public virtual void AdicionarHistorico(
            SituacaoManifestacaoDestinatario situacao,
            string usuario,
            DateTime dataHoraRegistroEvento,
            string observacao,
            string numeroProtoloco = null)
        {
            // The event is built with the protocol number and then Situacao is set to the same
            // situation, keeping the current state aligned with the event just logged.
            _historicos.Add(FluentFactory<HistoricoManifestacaoDestinatarioFactory>
                .Init()
                .SetarSituacaoManifestacaoDestinatario(situacao)
                .SetarUsuario(usuario)
                .SetarDataHora(dataHoraRegistroEvento)
                .SetarObservacao(observacao)
                .SetarNumeroProtocolo(numeroProtoloco)
                .Criar());

            Situacao = situacao;
        }

        public virtual void AdicionarHistoricoSemAlterarSituacao(SituacaoManifestacaoDestinatario situacao
            , string usuario
            , DateTime dataHoraRegistroEvento
            , string observacao
            , string arquivoXmlNFe = null)
        {
            // Stores the XML file argument instead of a protocol number and leaves Situacao
            // untouched, so it suits records that must not move the state.
            _historicos.Add(FluentFactory<HistoricoManifestacaoDestinatarioFactory>
                .Init()
                .SetarSituacaoManifestacaoDestinatario(situacao)
                .SetarUsuario(usuario)
                .SetarDataHora(dataHoraRegistroEvento)
                .SetarObservacao(observacao)
                .SetarArquivoXmlNFe(arquivoXmlNFe)
                .Criar());
        }

        public virtual ManifestacaoDestinatario AdicionarCamposNaInformacaoPesquisa()
        {
            if (!string.IsNullOrEmpty(ChaveAcesso))
            {
                // The segment is chosen by the helper with arguments 25, 9 and true; an empty
                // result adds nothing.
                string sequenciaEvento = ChaveAcesso.CopiarTexto(25, 9, true);
                if (!string.IsNullOrEmpty(sequenciaEvento))
                {
                    // The round trip through an integer indexes the segment in its plain numeric
                    // text form rather than as the raw characters.
                    AdicionarInformacaoPesquisa(sequenciaEvento.ToInt().ToString());
                }
            }

            // Returns the same instance so the call can be chained.
            return this;
        }

        #endregion

        #region constructors

        /// <summary>
        /// Leaves every field at its default, including a null history list, so the history must be
        /// assigned through the Historicos setter before the history members are used.
        /// </summary>
        public ManifestacaoDestinatario() { }

        #endregion

        #endregion
    }
}
