/*
 * Models a payment transaction stored in the Transacoes collection, whose current Situacao is kept
 * in step with a list of history entries. The constructor validates the user name and amount and
 * records a first entry with an Aguardando state. Later entries come through the public
 * AdicionarHistorico, which forwards entries whose state passes the Transacionando, Cancelada or
 * Concluida checks to the private overload, and that overload also updates Situacao. Receipt lines
 * build up in ImpressoComprovante, and TransacaoSpecification supplies query filters by waiting
 * state and PDV number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Resources;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Model.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Extension;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes
{
    [CollectionName("Transacoes")]
	public class Transacao : EntityBase
    {
        /// <summary>
        /// Backing list for Historicos, kept in insertion order; the property getter re-sorts it by
        /// DataHora on every read.
        /// </summary>
        private List<HistoricoTransacao> historicos;

        #region Constructor

        public Transacao() { }

        public Transacao(string nomeUsuario, int numeroPdv, decimal valor, bool isFromAutoatendimento, string tipoPagamento, MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
        {
            // Must be created before the AdicionarHistorico call at the end of the constructor,
            // which adds to this list.
            historicos = new List<HistoricoTransacao>();
            Id = id;

            #region validações

            // Requires a user name at least one character long.
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, string.Format(Messages.exception_Invalido, nameof(nomeUsuario), GetType().Name));
            // Rejects negative amounts.
            AssertionConcern.AssertArgumentRange(valor, decimal.Zero, decimal.MaxValue, string.Format(Messages.exception_Invalido, nameof(Valor), GetType().Name));

            #endregion

            NumeroPdv = numeroPdv;
            Valor = valor;
            IsFromAutoatendimento = isFromAutoatendimento;
            TipoPagamento = tipoPagamento;
            // The first history entry also sets Situacao, so a new transaction starts in the
            // waiting state.
            AdicionarHistorico(new Aguardando(), nomeUsuario, "Incluído");

        }

        #endregion

        #region properties

        [IndexAttribute("Situacao.Codigo")]
        public virtual SituacaoTransacao Situacao { get; protected set; }

		public virtual int NumeroPdv { get; protected set; }
		public virtual decimal Valor { get; protected set; }
        public virtual PagamentoTransacao PagamentoTransacao { get; protected set; }
        public virtual List<string> ImpressoComprovante { get; protected set; }
        /// <summary>
        /// The setter copies the given sequence with ToList, so later changes to the source do not
        /// reach historicos.
        /// </summary>
        public virtual IEnumerable<HistoricoTransacao> Historicos { get { return historicos.OrderBy(x => x.DataHora); } protected set { historicos = value.ToList(); } }
        public virtual bool IsFromAutoatendimento { get; protected set; }
        public virtual string TipoPagamento { get; protected set; }

        public virtual HistoricoTransacao Historico
        { 
            get
            { 
                // Takes the entry with the latest DataHora. Enumerable.Last throws when the
                // history is empty.
                return Historicos.Last(); 
            }
        }

        #endregion

        #region methods

		/// <summary>
		/// An entry whose state passes none of the three checks is dropped without error. Only its
		/// state, user name and note are carried into a new entry built by the factory.
		/// </summary>
		public virtual void AdicionarHistorico(HistoricoTransacao historico)
		{
			//Não usei switch porque não funciona com herança
			if (HelperObject.Is<Transacionando>(historico.SituacaoTransacao))
				AdicionarHistorico(historico.SituacaoTransacao, historico.NomeUsuario, historico.Observacao);
			if (HelperObject.Is<Cancelada>(historico.SituacaoTransacao))
				AdicionarHistorico(historico.SituacaoTransacao, historico.NomeUsuario, historico.Observacao);
			if (HelperObject.Is<Concluida>(historico.SituacaoTransacao))
				AdicionarHistorico(historico.SituacaoTransacao, historico.NomeUsuario, historico.Observacao);
		}

        public virtual void AdicionarPagamentoTransacao(PagamentoTransacao pagamentoTransacao)
        {
            PagamentoTransacao = pagamentoTransacao;
        }

        private void AdicionarHistorico(SituacaoTransacao situacao, string nomeUsuario, string observacao)
		{
			// Each entry goes through the fluent factory, and then Situacao takes the state of the
			// entry just added.
			var historico = FluentFactory<HistoricoTransacaoFactory>.Init()
													.SetarSituacaoTransacao(situacao)
													.SetarNomeUsuario(nomeUsuario)
													.SetarObservacao(observacao)
													.Criar();

            historicos.Add(historico);

            Situacao = historico.SituacaoTransacao;
		}

        /// <summary>
        /// The first call copies the lines. Later calls append two blank lines and then the new
        /// lines, so ["A"] followed by ["B"] becomes ["A", "", "", "B"]. Returns this so calls can
        /// be chained.
        /// </summary>
        public virtual Transacao AdicionarImpressoComprovante(IEnumerable<string> impressoComprovante)
        {
            if (HelperObject.IsNull(ImpressoComprovante) || !ImpressoComprovante.Any())
                ImpressoComprovante = new List<string>(impressoComprovante);
            else
            {
                ImpressoComprovante.Add(string.Empty);
                ImpressoComprovante.Add(string.Empty);
                ImpressoComprovante.AddRange(impressoComprovante);
            }
            return this;
        }

        #endregion
    }

    public static class TransacaoSpecification
    {
        public static ISpecification<Transacao> PorSituacaoTransacaoAguardando()
        {
            // Matches only when Situacao is an Aguardando and its Codigo is also 1.
            return new DirectSpecification<Transacao>(x => x.Situacao is Aguardando && x.Situacao.Codigo == 1);
        }

        /// <summary>
        /// Extension overload that ANDs the PDV filter onto an existing specification, for example
        /// PorSituacaoTransacaoAguardando().PorNumeroPdv(3).
        /// </summary>
        public static ISpecification<Transacao> PorNumeroPdv(this ISpecification<Transacao> specification, int numeroPdv) 
        {
            return new AndSpecification<Transacao>(specification, PorNumeroPdv(numeroPdv)); 
        }

        public static ISpecification<Transacao> PorNumeroPdv(int numeroPdv)
        {
            return new DirectSpecification<Transacao>(x => x.NumeroPdv.Equals(numeroPdv));
        }
    }
}
