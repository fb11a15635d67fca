/*
 * Models a work shift with an opening balance as an entity tied to one company and one user, which
 * passes through opening, closing and checking stages. Criar runs the private constructor, which
 * validates the company reference and the user and records search terms, and then opens the shift
 * with a TurnoAbertura. FecharTurno must come before ConferirTurno, and each rejects a date
 * earlier than the stage before it. Edits and checks append entries to Historicos, and Preencher
 * reattaches the user object by matching UsuarioReferencia.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    [CollectionName("Turnos")]
    public class Turno : Entity, IEntityEmpresa
    {
        #region Private structure

        /// <summary>
        /// Holds the loaded user object. Only the private constructor and Preencher set it, so
        /// after the public parameterless constructor it stays null until Preencher runs.
        /// </summary>
        private UsuarioBase _usuario;

        #endregion

        #region Public properties

        public virtual ObjectId UsuarioReferencia { get; protected set; }
        public virtual UsuarioBase Usuario { get { return _usuario; } }
        public virtual TurnoAbertura TurnoAbertura { get; protected set; }
        public virtual TurnoFechamento TurnoFechamento { get; protected set; }
        public virtual TurnoFechamento TurnoConferencia { get; protected set; }
        /// <summary>
        /// Derived from null-ness, so a shift counts as closed as soon as any TurnoFechamento is
        /// assigned.
        /// </summary>
        public virtual bool TurnoFechado { get { return TurnoFechamento != null; } }
        /// <summary>
        /// The check record reuses the TurnoFechamento type, and a non-null value marks the shift
        /// as checked.
        /// </summary>
        public virtual bool TurnoConferido { get { return TurnoConferencia != null; } }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual IEnumerable<Historico> Historicos { get; protected set; }

        #endregion

        #region Public methods

        public virtual IEnumerable<string> ObterHistoricos()
        {
            // Each Historico's ObterHistorico result is cast to string, one entry per history
            // item, in list order.
            return this.Historicos.ToListEmptyWhenNull().Select(x => (string)x.ObterHistorico());
        }

        public virtual void AlterarDataHoraAbertura(DateTime dataHora, string nomeUsuario)
        {
            // Also reads TurnoAbertura below, so the shift must already be open, as it is for any
            // instance built by Criar.
            Historicos = Historicos.ToListEmptyWhenNull();

            AdicionarHistorico(new HistoricoEditado(nomeUsuario));

            // Rebuilds the opening with only the time changed, carrying over the balance, mobile
            // flag and note from the current opening.
            TurnoAbertura = TurnoAbertura.Criar(dataHora,
                       TurnoAbertura.SaldoInicial,
                       TurnoAbertura.IsMobile,
                       TurnoAbertura.Observacao);
        }

        #endregion

        #region Cosntructor

        public Turno() { }

        private Turno(UsuarioBase usuario,
                     ObjectId empresaReferencia,
                     bool ativo = true,
                     TimeSpan versao = default(TimeSpan),
                     ObjectId id = default(ObjectId))
        {
            // The base entity state is set before validation, so the company reference is checked
            // before the user.
            SetActive(ativo, versao, id);

            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia),
                string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));

            AssertionConcern.AssertArgumentNotNull(usuario,
                string.Format(Messages.exception_NaoPodeSerNulo, "Usuario", GetType().Name));

            EmpresaReferencia = empresaReferencia;
            UsuarioReferencia = usuario.Id;
            _usuario = usuario;

            // Split with no arguments breaks the name on whitespace, so a name like "Ana Maria
            // Souza" adds three separate search terms.
            AdicionarInformacaoPesquisa(usuario.Nome.Split());

            AdicionarInformacaoPesquisa(usuario.AcessoAlternativo);
        }

        #endregion

        #region Public static methods

        public static Turno Criar(UsuarioBase usuario, ObjectId empresaReferencia, DateTime dataHora, decimal saldoInicial, string observacao, bool isMobile = false)
        {
            // The constructor sets the defaults ativo true, zero version and default id, and
            // AbrirTurno then ensures every shift from Criar has an opening.
            var turno = new Turno(usuario, empresaReferencia);
            turno.AbrirTurno(dataHora, saldoInicial, isMobile, observacao);
            return turno;
        }

        #endregion

        #region Protected methods

        protected virtual void AdicionarHistorico(Historico historico)
        {
            // The list is built, extended and assigned back to Historicos, so callers see the new
            // entry through the property.
            var listaHistoricos = Historicos.ToListEmptyWhenNull();

            listaHistoricos.Add(historico);

            Historicos = listaHistoricos;
        }

        public virtual void FecharTurno(TurnoFechamento turnoFechamento, string nomeUsuario)
        {
            // The comparison is strict, so a close at exactly the opening time is accepted. For
            // example, opening 08:00 with close 08:00 passes, while close 07:59 throws.
            if (TurnoAbertura.DataHora > turnoFechamento.DataHora)
            {
                throw new InvalidOperationException("A data de fechamento deve ser maior que a data de abertura do turno.");
            }

            // No history entry is written on the first close. Only a replacement of an existing
            // close is recorded.
            if (TurnoFechamento != null)
            {
                AdicionarHistorico(new HistoricoFechamentoEditado(nomeUsuario));
            }

            TurnoFechamento = turnoFechamento;
        }

        public virtual void ConferirTurno(TurnoFechamento turnoConferencia, string nomeUsuario)
        {
            // Reads TurnoFechamento, so the shift must be closed before it can be checked. Equal
            // timestamps pass here as well.
            if (TurnoFechamento.DataHora > turnoConferencia.DataHora)
            {
                throw new InvalidOperationException("A data de conferência deve ser maior que a data de fechamento do turno.");
            }

            // Unlike closing, a check always writes a history entry, including the first one.
            AdicionarHistorico(new HistoricoConferencia(nomeUsuario));

            TurnoConferencia = turnoConferencia;
        }

        #endregion


        #region Private Methods

        public virtual Turno Preencher(IEnumerable<UsuarioBase> usuarios)
        {
            // Takes the first user whose Id equals UsuarioReferencia, and sets null when none
            // matches. Returning this lets callers chain the call.
            this._usuario = usuarios.ToListEmptyWhenNull().FirstOrDefault(EhUsuarioDoTurno);
            return this;
        }

        private bool EhUsuarioDoTurno(UsuarioBase usuario)
        {
            return usuario.Id.Equals(this.UsuarioReferencia);
        }

        #endregion

        private void AbrirTurno(DateTime dataHora, decimal saldoInicial, bool isMobile, string observacao)
        {
            TurnoAbertura = TurnoAbertura.Criar(dataHora, saldoInicial, isMobile, observacao);

            // The inclusion timestamp is rendered with invariant culture, so the search text does
            // not depend on the server locale.
            AdicionarInformacaoPesquisa(DataInclusao.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
