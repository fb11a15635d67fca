/*
 * Mutable cashback lot: a remaining balance with optional expiry, linked back to the credit,
 * movement and person it came from, with every property publicly settable.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    using MelriRa.Domain.Core;
    using MongoDB.Bson;
    using System;

    public class LoteCashback
    {
        public virtual decimal Saldo { get; set; }

        public virtual DateTime? DataValidade { get; set; }

        public virtual ObjectId CreditoReferencia { get; set; }

        public virtual ObjectId MovimentacaoReferencia { get; set; }

        public virtual ObjectId PessoaReferencia { get; set; }

        public virtual string PessoaNome { get; set; }
    }
}
