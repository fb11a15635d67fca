/*
 * Base entity for correction letters, stored in a collection named after CartasCorrecao. Its state
 * is kept as an append-only history list. The constructor seeds it with an "Inclusão" entry in
 * Aguardando, updates append "Alteração" entries, and Efetivar appends a processed entry.
 * Historico and Situacao read only the last entry, so the latest entry appended decides the
 * current state. The search terms are cleared and rebuilt on every update rather than appended to.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    [CollectionName(nameof(CartasCorrecao))]
    public class CartaCorrecaoBase : Entity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CartaCorrecaoBase(string cpfCnpjEmitente, int codigoIbgeUfEmitente, int sequencia,
        string usuario, bool ativo = true,
            TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId()) : base(ativo, versao, id)
        {
            // A length of 11 to 14 fits an unformatted CPF (11 digits) or CNPJ (14 digits).
            AssertionConcern.AssertArgumentLength(cpfCnpjEmitente, 11, 14,
                string.Format(Messages.exception_Invalido, nameof(CpfCnpjEmitente), this.GetType().Name));
            CpfCnpjEmitente = cpfCnpjEmitente;
            // An IBGE state code of zero or less is rejected. The sequence below is stored without
            // any check.
            AssertionConcern.AssertArgumentTrue(codigoIbgeUfEmitente > 0,
                string.Format(Messages.exception_Invalido, nameof(CodigoIbgeUfEmitente), this.GetType().Name));
            CodigoIbgeUfEmitente = codigoIbgeUfEmitente;
            Sequencia = sequencia;

            Historicos = new List<HistoricoCartaCorrecao>
            {
                HistoricoCartaCorrecao.Criar(usuario, SituacaoCartaCorrecao.Aguardando, "Inclusão", DateTime.Now)
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CartaCorrecaoBase()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Validar(string usuario)
        {
            // This only requires at least one character; int.MaxValue as the upper bound means
            // there is no length limit.
            AssertionConcern.AssertArgumentLength(usuario, 1, int.MaxValue,
                string.Format(Messages.exception_Invalido, nameof(usuario), this.GetType().Name));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AtualizarPesquisas()
        {
            // The terms are cleared first so repeated updates don't pile up stale terms. Overrides
            // call this base version and then add their own terms after the sequence.
            this.LimparInformacoesPesquisa();
            AdicionarInformacaoPesquisa(Sequencia.ToString());
        }

        public virtual string CpfCnpjEmitente { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual int CodigoIbgeUfEmitente { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual int Sequencia { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        /// <summary>
        /// LastOrDefault returns null when the list is empty; otherwise it returns the most
        /// recently added entry.
        /// </summary>
        public virtual HistoricoCartaCorrecao Historico { [MethodImpl(MethodImplOptions.NoInlining)]get => Historicos.LastOrDefault(); }
        /// <summary>
        /// After Efetivar, this reports whatever situation the processed entry carries, not
        /// Aguardando.
        /// </summary>
        public virtual SituacaoCartaCorrecao Situacao { [MethodImpl(MethodImplOptions.NoInlining)]get => Historico.Situacao; }
        public virtual IList<HistoricoCartaCorrecao> Historicos { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Atualizar(string nomeUsuario, bool ativo)
        {
            this.Validar(nomeUsuario);
            this.Ativo = ativo;
            // Each update appends a new entry instead of editing the last one, so the history
            // keeps every change in order.
            Historicos.Add(HistoricoCartaCorrecao.Criar(nomeUsuario, SituacaoCartaCorrecao.Aguardando, "Alteração", DateTime.Now));
            this.AtualizarPesquisas();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Efetivar(string usuario, int codigoStatus, string motivo, string protocolo, DateTime dataHora)
        {
            // The processed entry goes into the same list as the ordinary entries and becomes
            // Historico. This method does no validation and doesn't rebuild the search terms.
            Historicos.Add((HistoricoCartaCorrecao)HistoricoCartaCorrecaoProcessada.Criar(usuario, codigoStatus, motivo, protocolo, dataHora));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Efetivada()
        {
            // This is true only while the latest entry is Efetivada; any later "Alteração" entry
            // turns it false again.
            return this.Historico.Situacao == SituacaoCartaCorrecao.Efetivada;
        }
    }
}
