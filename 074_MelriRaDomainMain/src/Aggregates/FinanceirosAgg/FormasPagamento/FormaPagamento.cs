/*
 * Abstract base for payment-method entities stored under the FormasPagamento collection name. Its
 * constructor checks the description, installment count, interval days and interest rate, stores
 * them, and registers the description's words as search terms. Adicionar and Atualizar both
 * announce the entity through the same persisted event.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento
{
    [CollectionName("FormasPagamento")]
    public abstract class FormaPagamento : Entity
    {
        #region Construtor   

        /// <summary>
        /// Defaults describe one installment with no interval and no interest. The values ativo,
        /// versao and id go straight to the Entity base constructor, which runs before these
        /// checks.
        /// </summary>
        protected FormaPagamento(string descricao, int quantidadeParcela = 1, int diasIntervalo = 0, decimal taxaJuro = 0, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            #region Validações

            // Messages use GetType().Name, so they name the concrete subclass. Descricao must be 1
            // to 100 characters and installments at least 1. Interval days and interest may be
            // zero but not negative.
            AssertionConcern.AssertArgumentLength(descricao, 1, 100, string.Format(Resources.Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentTrue(quantidadeParcela >= 1, string.Format(Resources.Messages.exception_Invalido, "QuantidadeParcela", GetType().Name));
            AssertionConcern.AssertArgumentTrue(diasIntervalo >= 0, string.Format(Resources.Messages.exception_Invalido, "DiasIntervalo", GetType().Name));
            AssertionConcern.AssertArgumentTrue(taxaJuro >= decimal.Zero, string.Format(Resources.Messages.exception_Invalido, "TaxaJuro", GetType().Name));

            #endregion

            Descricao = descricao;
            QuantidadeParcela = quantidadeParcela;
            DiasIntervalo = diasIntervalo;
            TaxaJuro = taxaJuro;

            // Split() with no arguments breaks on whitespace, so "Cartao 3 vezes" yields the three
            // terms Cartao, 3 and vezes.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        #endregion

        #region Propriedades

        public virtual string Descricao { get; protected set; }

        public virtual int QuantidadeParcela { get; protected set; }

        public virtual int DiasIntervalo { get; protected set; }

        public virtual decimal TaxaJuro { get; protected set; }

        #endregion

        #region Metodos

        public virtual void Adicionar()
        {
            // Adding and updating raise the identical event, so handlers cannot tell them apart by
            // event type.
            DomainEvent.Raise(new PersistiuFormaPagamentoEvent(this));
        }

        public virtual void Atualizar()
        {
            DomainEvent.Raise(new PersistiuFormaPagamentoEvent(this));
        }

        #endregion Metodos

        #region Construtores de controle (EF, NHibernate, RavenDB, SerializeObject, ...)

        /// <summary>
        /// Skips every check and the search-term registration, leaving Descricao null and the
        /// numeric properties at zero until something sets them.
        /// </summary>
        public FormaPagamento()
        {
        }

        #endregion Construtores de controle (EF, NHibernate, RavenDB, SerializeObject, ...)
    }
}
