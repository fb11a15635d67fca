using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    public static class CashbackSpecification
    {
        public static ISpecification<ItemCreditoDebitoCashback> PorDataInclusao(this ISpecification<ItemCreditoDebitoCashback> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // ObjectIds compare by their leading timestamp first, so ids generated at the range
            // edges turn an Id comparison into a creation-date range. The start is truncated to
            // midnight.
            var inicial = ObjectId.GenerateNewId(dataInicial.Date);
            // The upper bound comes from dataFinal passed through ToFinalDia, not from dataFinal
            // itself.
            var final = ObjectId.GenerateNewId(dataFinal.ToFinalDia());
            var isdate = new DirectSpecification<ItemCreditoDebitoCashback>(x => x.Id >= inicial && x.Id <= final);

            return new AndSpecification<ItemCreditoDebitoCashback>(specification, isdate);
        }

        /// <summary>
        /// Despite the name, this excludes entries whose Valor is exactly zero.
        /// </summary>
        public static ISpecification<ItemCreditoDebitoCashback> Todos()
        {
            ISpecification<ItemCreditoDebitoCashback> isTrue =
                new DirectSpecification<ItemCreditoDebitoCashback>(x => x.Valor != 0);
            return isTrue;
        }

        public static ISpecification<ItemCreditoDebitoCashback> PorTipoCredito()
        {
            // An `is` test also matches subclasses of each listed type.
            ISpecification<ItemCreditoDebitoCashback> tiposCredito = new DirectSpecification<ItemCreditoDebitoCashback>(x =>
                x is ItemCreditoCashback ||
                x is ItemCreditoCashbackDevolvido ||
                x is ItemCreditoCashbackCancelado ||
                x is ItemCreditoCashbackManual ||
                x is ItemCreditoCashbackTransferencia);

            return tiposCredito;
        }

        public static ISpecification<ItemCreditoDebitoCashback> PorTipoDebito()
        {
            // Lists seven debit types, among them expiry and quick-change entries.
            ISpecification<ItemCreditoDebitoCashback> tiposDebito = new DirectSpecification<ItemCreditoDebitoCashback>(x =>
                x is ItemDebitoCashback ||
                x is ItemDebitoCashbackAlteracaoRapida ||
                x is ItemDebitoCashbackCancelado ||
                x is ItemDebitoCashbackDevolvido ||
                x is ItemDebitoCashbackManual ||
                x is ItemDebitoCashbackTransferencia ||
                x is ItemDebitoCashbackExpirado);

            return tiposDebito;
        }
    }
}
