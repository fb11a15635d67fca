/*
 * Models a money transfer between two accounts, possibly across two companies, as a stored
 * aggregate with a status history. The constructor validates its arguments and stores them. It
 * also feeds words from the descriptions and the document into the search information, and fills
 * in a timestamp document when none is given. Adicionar and Estornar each append a history entry
 * through AdicionarHistorico, which also sets the current Situacao, and then raise a domain event.
 * Estornar works on a second transfer: it first copies this transfer's history into it, then
 * appends the reversal entry there.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesTransferencias;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias {
    /// <summary>
    /// Aggregation root
    /// </summary>
    [CollectionName("Transferencias")]
    public class Transferencia : Entity, IEntityEmpresa {

        #region Attributes
        /// <summary>
        /// Backing list for Historicos; the parameterless constructor leaves it null, which is why
        /// ProcessarHistorico checks for null before using it.
        /// </summary>
        private List<Historico> _historicos;
        #endregion

        #region Constructors
        public Transferencia(
                              ObjectId empresaReferencia,
                              ObjectId empresaDestinoReferencia,
                              Conta contaOrigem,
                              Conta contaDestino,
                              string descricao,
                              string documento,
                              string observacao,
                              decimal valor,
                              DateTime dataHoraCompetencia,
                              bool ativo = true,
                              TimeSpan versao = default(TimeSpan),
                              ObjectId id = default(ObjectId)) {

            // Created before anything else so the history exists before any method appends to it.
            _historicos = new List<Historico>();
            Ativo = ativo;
            Versao = versao;
            Id = id;

            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));
            AssertionConcern.AssertArgumentFalse(empresaDestinoReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "EmpresaDestinoReferencia", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(contaOrigem, string.Format(Messages.exception_Invalido, "Conta origem", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(contaDestino, string.Format(Messages.exception_Invalido, "Conta destino", GetType().Name));
            // The description must have a length between 1 and int.MaxValue; its words are split
            // into search information below.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "descricao", GetType().Name));
            // Valor is checked against the range from zero to Decimal.MaxValue.
            AssertionConcern.AssertArgumentRange(valor, decimal.Zero, Decimal.MaxValue, string.Format(Messages.exception_Invalido, "Valor", GetType().Name));
            // DateTime.MinValue is the default of an unset DateTime, so an uninitialised
            // competence date is rejected.
            AssertionConcern.AssertArgumentNotEquals(dataHoraCompetencia, DateTime.MinValue, string.Format(Messages.exception_Invalido, "dataHoraCompetencia", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            EmpresaDestinoReferencia = empresaDestinoReferencia;
            ContaOrigem = contaOrigem;
            ContaDestino = contaDestino;
            Descricao = descricao;
            Observacao = observacao;
            Valor = valor;
            DataHoraCompetencia = dataHoraCompetencia;

            // Split with no arguments breaks the text on whitespace, so each word is added
            // separately to the search information.
            AdicionarInformacaoPesquisa(Descricao.Split());
            AdicionarInformacaoPesquisa(Observacao.Split());
            AdicionarInformacaoPesquisa(ContaOrigem.Descricao.Split());
            AdicionarInformacaoPesquisa(ContaDestino.Descricao.Split());

            // Called last, after the search words, and it also adds the document value to the
            // search information.
            DefinirDocumento(documento);
        }
        

        #endregion

        #region Properties
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual ObjectId EmpresaDestinoReferencia { get; protected set; }
        public virtual Conta ContaOrigem { get; protected set; }
        public virtual Conta ContaDestino { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual string Documento { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual DateTime DataHoraCompetencia { get; protected set; }
        public virtual Situacao Situacao { get; protected set; }
        public virtual IEnumerable<Historico> Historicos {
            // Sorts the entries by DataHora on every read; the stored list keeps insertion order.
            get { return _historicos.OrderBy(x => x.DataHora); }
            // Copies the given sequence into a new list, so later changes to the source do not
            // affect this instance.
            protected set { _historicos = value.ToList(); }
        }

        #endregion

        #region Methods

        private void AdicionarHistorico(Situacao situacao, string nomeUsuario, string complemento) {
            // The newest entry also sets the current Situacao, so the status always matches the
            // last appended entry.
            Situacao = situacao;
            var historico = Historico.Criar().
                ComDataHora(DateTime.Now).
                ComNomeUsuario(nomeUsuario).
                ComSituacao(situacao).
                ComObservacao(complemento);
            _historicos.Add(historico);
        }



        /// <summary>
        /// Replaces the whole history with the given entries; a null or empty sequence returns
        /// early and leaves the current history untouched.
        /// </summary>
        public virtual void ProcessarHistorico(IEnumerable<Historico> historicos) {
            var historicoBinded = historicos.ToListEmptyWhenNull();
            if (!historicoBinded.Any())
                return;

            // Needed for instances built by the parameterless constructor, which does not create
            // the list.
            if (_historicos.IsNull()) {
                _historicos = new List<Historico>();
            }
            _historicos.Clear();
            _historicos.AddRange(historicoBinded);
        }

        public virtual Transferencia Adicionar(string nomeUsuario) {
            AdicionarHistorico(new Incluido(), nomeUsuario, "Transferência adicionada");
            DomainEvent.Raise<AdicionouTransferenciaEvent>(new AdicionouTransferenciaEvent(this));
            return this;
        }

        /// <summary>
        /// The reversal is applied to the argument, not to this instance. Its history is
        /// overwritten with this transfer's entries, an Estornado entry is appended and its
        /// Situacao changes. The event is raised with this instance, and the argument is returned.
        /// </summary>
        public virtual Transferencia Estornar(Transferencia transferencia, string nomeUsuario) {
            AssertionConcern.AssertArgumentNotNull(transferencia, string.Format(Messages.exception_NaoPodeSerNulo, "transferencia", GetType().Name));
            transferencia.ProcessarHistorico(Historicos);
            transferencia.AdicionarHistorico(new Estornado(), nomeUsuario, "Estornado");
            DomainEvent.Raise<EstornouTransferenciaEvent>(new EstornouTransferenciaEvent(this));
            return transferencia;
        }

        private void DefinirDocumento(string documento) {
            // A null or empty document becomes a twelve-digit local timestamp: two-digit year,
            // day, month, hour, minute and second, in that order.
            Documento = string.IsNullOrEmpty(documento) ? string.Format("{0:yyddMMHHmmss}", DateTime.Now) : documento;
            AdicionarInformacaoPesquisa(Documento);
        }

        #region EF
        /// <summary>
        /// Seta flag ativo como false
        /// </summary>
        public Transferencia()
        {
            // Versao is set to a zero TimeSpan; the history list is not created here.
            Ativo = false; Versao = new TimeSpan();
        }

        #endregion EF
        #endregion

    }
}
