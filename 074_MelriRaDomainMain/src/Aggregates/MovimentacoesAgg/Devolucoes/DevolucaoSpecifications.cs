/*
 * Builds query specifications that filter Devolucao records, to be evaluated by the data layer.
 * Most methods are extension methods that AND one more condition onto a specification passed in,
 * so filters can be chained. PorMovimentacoes and PorDataInclusao instead start a new
 * specification, and a chain can begin from one of them. The date filter works on the record Id,
 * because a MongoDB ObjectId starts with its creation timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public static class DevolucaoSpecifications
    {
        /// <summary>
        ///     Busca por referencia da movimentação 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Devolucao> PorMovimentacaoReferencia(this ISpecification<Devolucao> specification,
            ObjectId movimentacaoReferencia)
        {
            // The new condition is ANDed with the incoming specification, so a record must pass
            // both.
            return new AndSpecification<Devolucao>(specification, new DirectSpecification<Devolucao>(x => x.MovimentacaoReferencia.Equals(movimentacaoReferencia)));
        }

        /// <summary>
        /// This is not an extension method, so it starts a specification rather than adding to one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Devolucao> PorMovimentacoes(ObjectId empresaReferencia,
            IEnumerable<ObjectId> movimentacoesReferencia)
        {
            // Distinct drops repeated ids. ToList fixes the values once, so the lambda below
            // captures a list and does not re-enumerate the argument. An empty input makes both
            // lists empty, so no record matches.
            var referencias = movimentacoesReferencia.Distinct().ToList();
            // MovimentacoesReferencia holds ids as strings, so the same ids are also kept as text.
            var referenciasTexto = referencias.Select(x => x.ToString()).ToList();

            // A record matches if either its single reference or any entry of its reference list
            // is among the ids. The null check skips records that have no list.
            return new DirectSpecification<Devolucao>(x => x.EmpresaReferencia == empresaReferencia &&
                                                           (referencias.Contains(x.MovimentacaoReferencia) ||
                                                            (x.MovimentacoesReferencia != null &&
                                                             x.MovimentacoesReferencia.Any(
                                                                 m => referenciasTexto.Contains(m)))));
        }

        /// <summary>
        ///     Busca por referencia da pessoa
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Devolucao> PorPessoaReferencia(this ISpecification<Devolucao> specification,
            ObjectId pessoaReferencia)
        {
            return
                new AndSpecification<Devolucao>(specification,
                    new DirectSpecification<Devolucao>(x => x.PessoaReferencia.Equals(pessoaReferencia)));
        }

        /// <summary>
        /// Busca registros não cancelados
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Devolucao> NaoCancelado(this ISpecification<Devolucao> specification)
        {
            return new AndSpecification<Devolucao>(specification, new DirectSpecification<Devolucao>(x => x.Cancelamento == null));
        }

        /// <summary>
        /// Busca do tipo devolucao
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Devolucao> PorTipo(this ISpecification<Devolucao> specification, TipoDevolucaoPesquisa tipo)
        {
            switch (tipo)
            {
                case TipoDevolucaoPesquisa.Cliente:
                    // Records with no TipoDevolucao are counted as client returns.
                    return new AndSpecification<Devolucao>(specification, new DirectSpecification<Devolucao>(x => x.TipoDevolucao == null || x.TipoDevolucao == (int)TipoDevolucao.Cliente));
                case TipoDevolucaoPesquisa.Fornecedor:
                    return new AndSpecification<Devolucao>(specification, new DirectSpecification<Devolucao>(x => x.TipoDevolucao == (int)TipoDevolucao.Fornecedor));
                case TipoDevolucaoPesquisa.Todos:
                    return specification;
                default:
                    // Any other enum value throws.
                    throw new ArgumentOutOfRangeException("tipo", tipo, null);
            }
        }

        /// <summary>
        /// Busca por data de inclusão
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Devolucao> PorDataInclusao(DateTime dataInicial, DateTime dataFinal)
        {
            // The start is truncated to midnight, so a time of 14:30 still includes that whole
            // first day. The Id is generated from that moment so that comparing Ids compares
            // creation times.
            var idDataInicial = ObjectId.GenerateNewId(dataInicial.Date);
            var idDataFinal = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            //Busca por intervalos de datas
            ISpecification<Devolucao> specificationDataInicial = new DirectSpecification<Devolucao>(s => s.Id >= idDataInicial);
            // Both bounds are inclusive.
            ISpecification<Devolucao> specificationDataFim = new DirectSpecification<Devolucao>(s => s.Id <= idDataFinal);

            return new AndSpecification<Devolucao>(specificationDataInicial, specificationDataFim);
        }
    }
}
