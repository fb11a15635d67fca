/*
 * Represents a supplier that stores only the id of its payment method and fills in the matching
 * FormaPagamento object later. Preencher looks that id up in a list the caller supplies and caches
 * the result in a private field, which ObterFormaPagamento then returns. Until Preencher is
 * called, ObterFormaPagamento returns null.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class Fornecedor : EntityBase
    {
        private FormaPagamento formaPagamento;

        public Fornecedor(ObjectId formaPagamentoReferencia = default(ObjectId)) :
            this()
        {
            this.FormaPagamentoReferencia = formaPagamentoReferencia;
        }

        public Fornecedor()
        {
        }

        public virtual DateTime DataUltimaCompra { get; protected set; }
        public virtual ObjectId FormaPagamentoReferencia { get; protected set; }

        public virtual void Preencher(IEnumerable<FormaPagamento> formasPagamento)
        {
            // If no element's Id equals FormaPagamentoReferencia, the cached value becomes null.
            // Each call replaces the result of the previous one.
            this.formaPagamento = formasPagamento.ToListEmptyWhenNull().FirstOrDefault(a => a.Id.Equals(this.FormaPagamentoReferencia));
        }

        public virtual FormaPagamento ObterFormaPagamento()
        {
            return this.formaPagamento;
        }
    }
}
