/*
 * Account entity kept in the Contas collection, holding a description and an accounting code. The
 * full constructor checks the description and stores its words as search terms. Adicionar and
 * Atualizar raise the same persistence event, so handlers treat inserts and updates alike, and
 * Visitar hands the account to a visitor.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    [CollectionName("Contas")]
    public class Conta : Entity
    {
        /// <summary>
        /// Sets no properties and skips the description check, so an instance built here has no
        /// search terms.
        /// </summary>
        public Conta()
        { }

        public Conta(string descricao, string codigoContabil,bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // A description of at least one character is required. The message uses the runtime
            // type name, so a subclass such as Agencia reports its own name.
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, string.Format(Messages.exception_Invalido, nameof(descricao), this.GetType().Name));
            Descricao = descricao;
            CodigoContabil = codigoContabil;
            // Split() with no arguments breaks on whitespace, so "Conta corrente" adds the terms
            // "Conta" and "corrente".
            this.AdicionarInformacaoPesquisa(descricao.Split());
        }

        public virtual string Descricao { get; protected set; }
        public virtual string CodigoContabil { get; protected set; }

        public virtual void Visitar(IVisitor visitor)
        {
            visitor.Visit(this);
        }

        public virtual void Adicionar()
        {
            DomainEvent.Raise(new PersistiuContaEvent(this));
        }

        public virtual void Atualizar()
        {
            DomainEvent.Raise(new PersistiuContaEvent(this));
        }
    }
}
