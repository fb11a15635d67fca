/*
 * A ticket entity stored in the "Tickets" collection, with a reference, description, validity
 * period, value, type and a list of history entries. The constructor checks the user name and
 * value, generates a reference when none is given, and registers search terms from the reference
 * and the description words. The history-entry overloads of AdicionarHistorico append entries and
 * keep Situacao equal to the situation of the latest entry appended. Valido combines the active
 * flag, the current time window, and the situation or type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Tickets;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    [CollectionName("Tickets")]
    public class Ticket : Entity
    {
        /// <summary>
        /// Backing list for Historicos; the setter copies the incoming sequence into a new list,
        /// and the getter returns it ordered by DataHora.
        /// </summary>
        List<HistoricoTicket> _historicos;

        public Ticket(string referencia, string descricao, DateTime dataEmissao, DateTime periodoVigenciaInicial,
                      DateTime periodoVigenciaFinal, decimal valor, string nomeUsuario, TipoTicket tipo, string referenciaAmbienteProducao,
                      string descricaoAmbienteProducao, string origemReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : this()
        {
            // Passes ativo, versao and id to the base Entity before the argument assertions run.
            Initialize(ativo, versao, id);

            // The user name needs at least one character; it is checked here but is not assigned
            // to any property.
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(nomeUsuario), GetType().Name));
            // Value must lie between zero and decimal.MaxValue, so any negative amount fails the
            // assertion.
            AssertionConcern.AssertArgumentRange(valor, decimal.Zero, decimal.MaxValue, string.Format(Messages.exception_Invalido, nameof(Valor), GetType().Name));

            // When the given referencia satisfies IsNullOrEmpty, a reference is generated instead.
            Referencia = referencia.IsNullOrEmpty() ? GerarReferencia() : referencia;
            Descricao = descricao;
            DataEmissao = dataEmissao;
            PeriodoVigenciaInicial = periodoVigenciaInicial;
            PeriodoVigenciaFinal = periodoVigenciaFinal;
            Valor = valor;
            Tipo = tipo;

            ReferenciaAmbienteProducao = referenciaAmbienteProducao;
            DescricaoAmbienteProducao = descricaoAmbienteProducao;
            OrigemReferencia = origemReferencia;

            AdicionarInformacaoPesquisa(Referencia);
            // Hyphens and parentheses become spaces before Split() breaks the text on whitespace,
            // so "Vale (Almoço)-01" gives "Vale", "", "Almoço", "", "01". A null Descricao throws
            // at Replace.
            AdicionarInformacaoPesquisa(Descricao.Replace("-", " ").Replace("(", " ").Replace(")", " ").Split());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string GerarReferencia()
        {
            return MelriRa.Infrastructure.Crosscutting.Function.Referencia.GerarReferenciaTicketConsumo();
        }

        [IndexAttribute("Referencia")]
        public virtual string Referencia { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual DateTime PeriodoVigenciaInicial { get; protected set; }

        public virtual DateTime PeriodoVigenciaFinal { get; protected set; }

        public virtual decimal Valor { get; protected set; }

        [IndexAttribute("Situacao.Codigo")]
        public virtual SituacaoTicket Situacao { get; protected set; }

        /// <summary>
        /// Both bounds are inclusive and compared with local time. DateTime.Now is read separately
        /// for each bound.
        /// </summary>
        public virtual bool IsVigente => DateTime.Now >= PeriodoVigenciaInicial && DateTime.Now <= PeriodoVigenciaFinal;

        public virtual DateTime DataEmissao { get; protected set; }

        public virtual TipoTicket Tipo { get; protected set; }

        public virtual string ReferenciaAmbienteProducao { get; protected set; }

        public virtual string DescricaoAmbienteProducao { get; protected set; }

        /// <summary>
        /// Requires active, in period, and either situation code 1 or a type other than
        /// TICKET_INVALIDO. For example, code 2 with TICKET_INVALIDO gives false.
        /// </summary>
        public virtual bool Valido => Ativo && IsVigente && (Situacao.Codigo == 1 || Tipo != TipoTicket.TICKET_INVALIDO);

        public virtual IEnumerable<HistoricoTicket> Historicos { get { return _historicos.OrderBy(x => x.DataHora); } protected set { _historicos = value.ToList(); } }

        public virtual string OrigemReferencia { get; protected set; }

        /// <summary>
        /// Dates are formatted as "dd/MM/yyyy HH:mm" and the value through FormatarCampoValor(2, 0,
        /// false) before the QR layout is built.
        /// </summary>
        public virtual string TextoQrCode => new QrCode(Referencia, PeriodoVigenciaInicial.ToString("dd/MM/yyyy HH:mm"), PeriodoVigenciaFinal.ToString("dd/MM/yyyy HH:mm"), Descricao, Valor.FormatarCampoValor(2, 0, false), ReferenciaAmbienteProducao, DescricaoAmbienteProducao).RetornarLayout;

        /// <summary>
        /// Latest entry by DataHora; Last() throws InvalidOperationException when there is no
        /// history.
        /// </summary>
        public virtual HistoricoTicket Historico => Historicos.Last();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AdicionarHistorico(HistoricoTicket historico)
        {
            // A Cancelado entry is recorded by Validar and a Utilizado entry by Utilizar. An entry
            // with any other situation adds nothing on this path.
            Validar(historico);
            Utilizar(historico);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Validar(HistoricoTicket historico)
        {
            if (!historico.SituacaoTicket.Is<Cancelado>()) return;
            AdicionarHistorico(historico.SituacaoTicket, historico.NomeUsuario, historico.Observacao);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AdicionarHistorico(SituacaoTicket situacao, string nomeUsuario, string observacao)
        {
            // A new entry is built from the situation, user and observation, so the object passed
            // to the other overload is never stored itself.
            HistoricoTicket historico = FluentFactory<HistoricoTicketFactory>.Init()
                                                                             .SetarSituacaoTicket(situacao)
                                                                             .SetarNomeUsuario(nomeUsuario)
                                                                             .SetarObservacao(observacao)
                                                                             .Criar();
            _historicos.Add(historico);
            // Situacao always follows the entry appended last by this method.
            Situacao = historico.SituacaoTicket;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void Utilizar(HistoricoTicket historico)
        {
            if (!historico.SituacaoTicket.Is<Utilizado>()) return;
            // Any() runs before the new entry is added. The first use keeps its own observation,
            // and each later use stores the warning text instead.
            AdicionarHistorico(historico.SituacaoTicket, historico.NomeUsuario, Historicos.Any(x => x.SituacaoTicket.Is<Utilizado>()) ? "Atenção! Tentativa de nova utilização" : historico.Observacao);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AdicionarHistoricos(IEnumerable<HistoricoTicket> historicos)
        {
            // Entries are appended as given, with no factory step and no change to Situacao.
            _historicos.AddRange(historicos);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetarSituacao(SituacaoTicket situacao)
        {
            // Changes the situation directly, without recording a history entry.
            Situacao = situacao;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Inativar() => Ativo = false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Ticket()
        {
            // The main constructor chains here through this(), so the list exists before any
            // history method is called.
            _historicos = new List<HistoricoTicket>();
        }
    }
}
