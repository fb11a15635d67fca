/*
 * Builds query specifications over EstoqueFisicoQuantidadeItem that filter by parent stock
 * reference, by an Id creation-date range and by a numeric history type. Each filter has a
 * standalone form that returns a DirectSpecification or a TrueSpecification. The extension forms
 * AND a standalone filter onto an existing specification, so filters can be chained.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    public static class EstoqueFisicoQuantidadeItemSpecification
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidadeItem> PorEstoqueReferencia(
            params ObjectId[] estoqueReferencia)
        {
            // The array is converted to a list once, outside the lambda, so the expression
            // captures that list. A list with no references makes Contains false for every item.
            var lista = estoqueReferencia.ToListEmptyWhenNull();
            return new DirectSpecification<EstoqueFisicoQuantidadeItem>(
                x => lista.Contains(x.EstoqueQuantidade.EstoqueReferenciaParent));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidadeItem> PorPeriodo(
            this ISpecification<EstoqueFisicoQuantidadeItem> specification,
            DateTime dataInicial, DateTime dataFinal)
        {
            // Delegates to the standalone overload and ANDs its result, so both conditions must
            // hold.
            return new AndSpecification<EstoqueFisicoQuantidadeItem>(specification, PorPeriodo(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidadeItem> PorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // The period becomes ObjectId bounds generated from the dates, relying on ObjectId
            // ordering by its leading timestamp. Items are therefore selected by when their Id was
            // generated, not by a date field. The lower bound is midnight of dataInicial, the
            // upper bound is whatever ToFinalDia returns, and both ends are inclusive.
            var idInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            return new DirectSpecification<EstoqueFisicoQuantidadeItem>(
                x => x.Id >= idInicial && x.Id <= idFinal);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidadeItem> PorTipoHistoricoEstoqueFisico(
            this ISpecification<EstoqueFisicoQuantidadeItem> specification,
            int tipoHistorico)
        {
            return new AndSpecification<EstoqueFisicoQuantidadeItem>(specification,
                PorTipoHistoricoEstoqueFisico(tipoHistorico));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<EstoqueFisicoQuantidadeItem> PorTipoHistoricoEstoqueFisico(int tipoHistorico)
        {
            // Maps codes to quantity subclasses. Code 3 matches internal entries, internal exits
            // and initial movements; 1 matches entries; 2 matches exits only.
            switch (tipoHistorico)
            {
                case 3:
                    return new DirectSpecification<EstoqueFisicoQuantidadeItem>(
                        x => x.EstoqueQuantidade is EstoqueQuantidadeMovimentacaoInternaEntrada ||
                             x.EstoqueQuantidade is EstoqueQuantidadeMovimentacaoInternaSaida ||
                        x.EstoqueQuantidade is EstoqueQuantidadeMovimentacaoInicial);
                case 1:
                    return new DirectSpecification<EstoqueFisicoQuantidadeItem>(
                        x => x.EstoqueQuantidade is EstoqueQuantidadeMovimentacaoEntrada);

                case 2:
                    return new DirectSpecification<EstoqueFisicoQuantidadeItem>(
                        x => x.EstoqueQuantidade is EstoqueQuantidadeMovimentacaoSaida);
            }
            // Any other code, such as 0, applies no type filter. In the chained form, only the
            // incoming specification then applies.
            return new TrueSpecification<EstoqueFisicoQuantidadeItem>();
        }
    }
}
