/*
 * Builds reusable query filters for ItemMesaConta records as specification objects. Each static
 * factory wraps one lambda predicate in a DirectSpecification, and each extension overload takes
 * an existing specification and returns an AndSpecification joining it with that predicate, so
 * callers chain filters from a starting specification. Most extension overloads call the matching
 * static factory, so each predicate is written once. Parameter values are captured by the lambdas
 * when the filter is built and are read when the filter is evaluated.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    using System.Linq;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MongoDB.Bson;
    using System;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Domain.Core;

    /// <summary>
    /// Specification utilizado para filtrar na classe ItemMesaConta
    /// </summary>
    public static class ItemMesaContaSpecification
    {
        /// <summary>
        /// Coluna: Número Mesa Conta
        /// </summary>
        /// <param name="numeroMesaConta">Referência a ser pesquisada</param>
        /// <returns></returns>
        public static ISpecification<ItemMesaConta> PorNumeroMesaConta(long numeroMesaConta)
        {
            // Exact match on the account number; as a static factory it can serve as the first
            // link of a chain or be reused by the extension overload below.
            return new DirectSpecification<ItemMesaConta>(x => x.NumeroMesaConta == numeroMesaConta);
        }

        /// <summary>
        /// Expressão de pesquisa Cancelado = true ou CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = true
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        public static ISpecification<ItemMesaConta> PorCanceladaOuCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(this ISpecification<ItemMesaConta> specification)
        {
            // The incoming specification is ANDed with an OR of the two cancellation flags, so an
            // item passes if either flag is set and the earlier filters also match.
            return new AndSpecification<ItemMesaConta>(specification, new DirectSpecification<ItemMesaConta>(x => x.Cancelado || x.CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta));
        }

        public static ISpecification<ItemMesaConta> PorNumeroMesa(long numeroMesa)
        {
            return new DirectSpecification<ItemMesaConta>(x => x.NumeroMesa == numeroMesa);
        }

        public static ISpecification<ItemMesaConta> PorNumerosMesaConta(IEnumerable<long> numerosMesaConta)
        {
            // The sequence is captured by reference, not copied, so it is read each time the
            // filter is evaluated; an empty sequence matches no item.
            return new DirectSpecification<ItemMesaConta>(x => numerosMesaConta.Contains(x.NumeroMesaConta));
        }

        public static ISpecification<ItemMesaConta> PorSituacao(SituacaoMesaConta situacao)
        {
            // Both sides are cast to int, so the comparison is on the enum's underlying numeric
            // value.
            return new DirectSpecification<ItemMesaConta>(x => (int)x.Situacao == (int)situacao);
        }


        /// <summary>
        /// Extension form of the set-membership filter; it adds the same Contains test to the chain
        /// through the static overload.
        /// </summary>
        public static ISpecification<ItemMesaConta> PorNumerosMesaConta(this ISpecification<ItemMesaConta> specification, IEnumerable<long> numerosMesaConta)
        {
            return new AndSpecification<ItemMesaConta>(specification, PorNumerosMesaConta(numerosMesaConta));
        }

        public static ISpecification<ItemMesaConta> PorPessoaDocumento(this ISpecification<ItemMesaConta> specification, string documento)
        {
            // An item matches if its stored document equals the input exactly or equals the input
            // after HelperString.RemoveCaracteresAlfanumerico, so either stored form of the same
            // document is found.
            return new AndSpecification<ItemMesaConta>(specification, new DirectSpecification<ItemMesaConta>(x => x.PessoaCpf == documento || x.PessoaCpf == HelperString.RemoveCaracteresAlfanumerico(documento)));
        }

        public static ISpecification<ItemMesaConta> PorNumeroMesaConta(this ISpecification<ItemMesaConta> specification, long numeroMesaConta)
        {
            return new AndSpecification<ItemMesaConta>(specification, PorNumeroMesaConta(numeroMesaConta));
        }

        public static ISpecification<ItemMesaConta> PorNumeroMesaContaPedirMenu(this ISpecification<ItemMesaConta> specification, long numeroMesaContaPedirMenu)
        {
            return new AndSpecification<ItemMesaConta>(specification, PorNumeroMesaContaPedirMenu(numeroMesaContaPedirMenu));
        }

        public static ISpecification<ItemMesaConta> PorNumeroMesaContaPedirMenu(long numeroMesaContaPedirMenu)
        {
            return new DirectSpecification<ItemMesaConta>(x => x.NumeroMesaContaPedirMenu == numeroMesaContaPedirMenu);
        }

        public static ISpecification<ItemMesaConta> PorNumeroMesaContaPedirMenuPreenchido(this ISpecification<ItemMesaConta> specification)
        {
            // Zero and negative numbers both count as not filled; only a positive menu-order
            // number passes.
            return new AndSpecification<ItemMesaConta>(specification, new DirectSpecification<ItemMesaConta>(x => x.NumeroMesaContaPedirMenu > 0));
        }

        public static ISpecification<ItemMesaConta> PorJaImpresso(this ISpecification<ItemMesaConta> specification)
        {
            // Keeps only items whose Impresso flag is true.
            return new AndSpecification<ItemMesaConta>(specification, new DirectSpecification<ItemMesaConta>(x => x.Impresso));
        }

        public static ISpecification<ItemMesaConta> PorNumeroMesa(this ISpecification<ItemMesaConta> specification, long numeroMesa)
        {
            return new AndSpecification<ItemMesaConta>(specification, PorNumeroMesa(numeroMesa));
        }

        public static ISpecification<ItemMesaConta> PorSituacao(this ISpecification<ItemMesaConta> specification, SituacaoMesaConta situacao)
        {
            return new AndSpecification<ItemMesaConta>(specification, PorSituacao(situacao));
        }

        public static ISpecification<ItemMesaConta> PorSituacaoPendenteFechamento(this ISpecification<ItemMesaConta> specification)
        {
            // Chains the four-state pending filter built by the parameterless overload below.
            return new AndSpecification<ItemMesaConta>(specification, PorSituacaoPendenteFechamento());
        }

        public static ISpecification<ItemMesaConta> PorSituacaoPendenteFechamento()
        {
            // Four situations count as pending closure: the two open states and the two closed
            // states still waiting for a receipt to print; plain Fechada is not among them.
            return new DirectSpecification<ItemMesaConta>(x => (int)x.Situacao == (int)SituacaoMesaConta.AbertaPedido ||
                                                               (int)x.Situacao == (int)SituacaoMesaConta.AbertaConsumo ||
                                                               (int)x.Situacao == (int)SituacaoMesaConta.FechadaPendenteImpressaoComprovanteFiscal ||
                                                               (int)x.Situacao == (int)SituacaoMesaConta.FechadaPendenteImpressaoComprovanteFiscalNaoFiscal);
        }

        public static ISpecification<ItemMesaConta> PorNumeroMesaContaOrigemPreenchido(this ISpecification<ItemMesaConta> specification)
        {
            return new AndSpecification<ItemMesaConta>(specification, PorNumeroMesaContaOrigemPreenchido());
        }

        public static ISpecification<ItemMesaConta> PorNumeroMesaContaOrigemPreenchido()
        {
            // Same positive-number rule as the menu-order filter: an origin account of zero means
            // none.
            return new DirectSpecification<ItemMesaConta>(x => x.NumeroMesaContaOrigem > 0);
        }

        public static ISpecification<ItemMesaConta> PorGarcomReferencia(ObjectId garcomReferencia)
        {
            // Uses ObjectId.Equals, which compares the identifier's value.
            return new DirectSpecification<ItemMesaConta>(x => x.GarcomReferencia.Equals(garcomReferencia));
        }

        public static ISpecification<ItemMesaConta> PorGarcomReferencia(this ISpecification<ItemMesaConta> specification, ObjectId garcomReferencia)
        {
            return new AndSpecification<ItemMesaConta>(specification, PorGarcomReferencia(garcomReferencia));
        }

        public static ISpecification<ItemMesaConta> PorDataHora(this ISpecification<ItemMesaConta> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Chains the inclusive date range built by the static overload below.
            return new AndSpecification<ItemMesaConta>(specification, PorDataHora(dataInicial, dataFinal));
        }

        /// <summary>
        /// Retorna somente itens de mesa com a data da venda entre os parâmetros informados
        /// </summary>
        /// <param name="dataInicial"></param>
        /// <param name="dataFinal"></param>
        /// <returns></returns>
        public static ISpecification<ItemMesaConta> PorDataHora(DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive: with dataInicial 10:00 and dataFinal 12:00, an item at
            // exactly 12:00 passes, and if dataInicial is later than dataFinal no item can pass.
            var filtroDataInicial = new DirectSpecification<ItemMesaConta>(s => s.DataHora >= dataInicial);
            var filtroDataFinal = new DirectSpecification<ItemMesaConta>(s => s.DataHora <= dataFinal);
            // The two bounds are kept as separate specifications and joined here, so the range
            // itself is an AndSpecification that can be nested inside another.
            return new AndSpecification<ItemMesaConta>(filtroDataInicial, filtroDataFinal);
        }

        /// <summary>
        /// Retorna apenas os ids
        /// </summary>
        /// <param name="specification"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ISpecification<ItemMesaConta> PorId(this ISpecification<ItemMesaConta> specification, IEnumerable<string> ids)
        {
            // The ids are parsed once, when the filter is built; ToList materializes the result so
            // the parse is not repeated each time the filter is evaluated.
            var referencias = ids.Select(x => x.TryParseReferencia()).ToList();

            // Items pass only if their Id is among the parsed references; an empty id list matches
            // nothing.
            return new AndSpecification<ItemMesaConta>(specification, new DirectSpecification<ItemMesaConta>(x => referencias.Contains(x.Id)));
        }

        public static ISpecification<ItemMesaConta> PorSituacaoFechadaComDataAnteriorA(this ISpecification<ItemMesaConta> specification, DateTime data)
        {
            // Status and date sit in one predicate; the date bound is inclusive, so an item closed
            // exactly at data still passes.
            var filtroSituacao = new DirectSpecification<ItemMesaConta>(x => (int)x.Situacao == (int)SituacaoMesaConta.Fechada && x.DataHora <= data);
            return new AndSpecification<ItemMesaConta>(specification, filtroSituacao);
        }
    }
}
