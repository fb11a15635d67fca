/*
 * Builds composable query predicates over OrdemDesmontagem records. Most filters come in two
 * forms: a static factory that returns a standalone specification, and an extension overload that
 * ANDs that factory's result onto an existing chain. Callers start from
 * EntityBaseSpecification<OrdemDesmontagem>.All() and chain filters onto it. Several factories
 * return TrueSpecification for empty input, so chaining them with blank criteria leaves the result
 * unchanged. ObterAvancadoSpecification puts the chain together for an advanced search by company,
 * emission date range, situation, product description, description and, optionally, number.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    public static class OrdemDesmontagemSpecification
    {
        /// <summary>
        /// Every method here carries NoInlining, which stops the JIT from inlining the call. It
        /// does not change which records match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorSituacao(this ISpecification<OrdemDesmontagem> specification, int situacao)
        {
            // Delegates to the static PorSituacao, so the special codes 99 and 2 handled there
            // also apply to this chained form.
            return new AndSpecification<OrdemDesmontagem>(specification, PorSituacao(situacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDataHoraEmissao(this ISpecification<OrdemDesmontagem> spedSpecification,
            DateTime dataInicial, DateTime dataFinal)
        {
            // The lower bound is strictly greater than midnight of dataInicial, so an order
            // stamped exactly at 00:00 of the start day does not match. PorDataEmissao, by
            // contrast, uses >= on the raw value. The upper bound is whatever ToFinalDia returns
            // for dataFinal, compared inclusively.
            return new AndSpecification<OrdemDesmontagem>(spedSpecification, new DirectSpecification<OrdemDesmontagem>(x => 
                x.DataHoraEmissao > dataInicial.Date && x.DataHoraEmissao <= dataFinal.ToFinalDia()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorId(this ISpecification<OrdemDesmontagem> specification, string OrdemDesmontagemReferencia)
        {
            // An empty or null reference returns the incoming specification itself rather than
            // wrapping it, so no filter is added.
            if (String.IsNullOrEmpty(OrdemDesmontagemReferencia))
            {
                return specification;
            }

            // The reference string is converted by HelperObjectId.TryParseReferencia and compared
            // with Id for an exact match.
            return specification.And(new DirectSpecification<OrdemDesmontagem>(x =>
                x.Id.Equals(HelperObjectId.TryParseReferencia(OrdemDesmontagemReferencia))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorSituacao(int situacao)
        {
            // Code 99 yields a specification that matches every order, so any situation passes.
            if (situacao.Equals(99))
            {
                return new TrueSpecification<OrdemDesmontagem>();
            }

            // Code 2 also accepts code 22. For example, PorSituacao(2) matches orders with codes 2
            // or 22, while PorSituacao(5) matches only code 5.
            if (situacao.Equals(2))
            {
                return new DirectSpecification<OrdemDesmontagem>(x => 
                    x.Situacao.Codigo.Equals(situacao) || x.Situacao.Codigo.Equals(22));
            }
            
            return new DirectSpecification<OrdemDesmontagem>(x => 
                x.Situacao.Codigo.Equals(situacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorSituacaoDiferente(this ISpecification<OrdemDesmontagem> specification, int situacao)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorSituacaoDiferente(situacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorSituacaoDiferente(int situacao)
        {
            // Plain negation without the special cases of PorSituacao. PorSituacaoDiferente(99)
            // excludes only code 99, and PorSituacaoDiferente(2) still lets code 22 through.
            return new DirectSpecification<OrdemDesmontagem>(x =>
                !x.Situacao.Codigo.Equals(situacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDescricao(this ISpecification<OrdemDesmontagem> specification, string descricao)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorDescricao(descricao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDescricao(string descricao)
        {
            // A null or empty description turns this filter into a match-all.
            if (String.IsNullOrEmpty(descricao))
            {
                return new TrueSpecification<OrdemDesmontagem>();
            }

            // Case-insensitive substring match, made by lower-casing both sides. For example,
            // "motor" matches a Descricao of "Desmontagem MOTOR 3".
            return new DirectSpecification<OrdemDesmontagem>(x => 
                x.Descricao.ToLower().Contains(descricao.ToLower()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorProdutoProduzidoDescricao(this ISpecification<OrdemDesmontagem> specification, string produtoProduzidoDescricao)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorProdutoProduzidoDescricao(produtoProduzidoDescricao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorProdutoProduzidoDescricao(string produtoProduzidoDescricao)
        {
            if (String.IsNullOrEmpty(produtoProduzidoDescricao))
            {
                return new TrueSpecification<OrdemDesmontagem>();
            }
            
            // Although the parameter speaks of a produced product, the comparison is against
            // ProdutoDesmontadoDescricao, using the same lower-case substring rule as
            // PorDescricao.
            return new DirectSpecification<OrdemDesmontagem>(x =>
                x.ProdutoDesmontadoDescricao.ToLower().Contains(produtoProduzidoDescricao.ToLower()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorProdutoProduzido(this ISpecification<OrdemDesmontagem> specification, string produtoProduzidoId)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorProdutoProduzido(produtoProduzidoId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorProdutoProduzido(string produtoProduzidoId)
        {
            if (String.IsNullOrEmpty(produtoProduzidoId))
            {
                return new TrueSpecification<OrdemDesmontagem>();
            }

            // Exact match of ProdutoDesmontadoReferencia against the id string converted by
            // HelperObjectId.TryParseReferencia.
            return new DirectSpecification<OrdemDesmontagem>(x =>
                    x.ProdutoDesmontadoReferencia.Equals(HelperObjectId.TryParseReferencia(produtoProduzidoId)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorItemEstoque(this ISpecification<OrdemDesmontagem> specification, string itemEstoqueId)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorItemEstoque(itemEstoqueId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorItemEstoque(string itemEstoqueId)
        {
            // There is no empty-input shortcut here. ProdutoDesmontadoEstoque is cast to
            // EstoqueBaseMovimentacao and each of its Itens to ItemEstoque, and an order matches
            // when any item's Id equals the converted itemEstoqueId.
            return new DirectSpecification<OrdemDesmontagem>(x =>
                ((EstoqueBaseMovimentacao)x.ProdutoDesmontadoEstoque).Itens.Any(i => ((ItemEstoque)i).Id.Equals(HelperObjectId.TryParseReferencia(itemEstoqueId))));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDesmontado(this ISpecification<OrdemDesmontagem> specification)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorDesmontado());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDesmontado()
        {
            // Matches orders whose Desmontagem is set.
            return new DirectSpecification<OrdemDesmontagem>(x => x.Desmontagem != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> Or(this ISpecification<OrdemDesmontagem> specification1, ISpecification<OrdemDesmontagem> specification2)
        {
            // Builds a composite that matches when either side matches.
            return new OrSpecification<OrdemDesmontagem>(specification1, specification2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> And(this ISpecification<OrdemDesmontagem> specification1,
            ISpecification<OrdemDesmontagem> specification2)
        {
            // Builds a composite that matches only when both sides match. PorId, PorEmpresa and
            // PorNumero chain through this method.
            return new AndSpecification<OrdemDesmontagem>(specification1, specification2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDesmontadoDataHoraInicio(DateTime dataInicial, DateTime dataFinal)
        {
            // Reads x.Desmontagem.DataHoraInicio directly. Both ends are inclusive: from midnight
            // of dataInicial through the ToFinalDia value of dataFinal.
            return new DirectSpecification<OrdemDesmontagem>(x =>
                x.Desmontagem.DataHoraInicio >= dataInicial.Date && x.Desmontagem.DataHoraInicio <= dataFinal.ToFinalDia());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDesmontadoDataHoraFim(DateTime dataInicial, DateTime dataFinal)
        {
            // Same inclusive range rule as PorDesmontadoDataHoraInicio, applied to
            // Desmontagem.DataHoraFim.
            return new DirectSpecification<OrdemDesmontagem>(x =>
                x.Desmontagem.DataHoraFim >= dataInicial.Date && x.Desmontagem.DataHoraFim <= dataFinal.ToFinalDia());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDesmontadoDataHoraInicio(this ISpecification<OrdemDesmontagem> specification,
            DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorDesmontadoDataHoraInicio(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDesmontadoDataHoraFim(this ISpecification<OrdemDesmontagem> specification,
            DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorDesmontadoDataHoraFim(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ISpecification<OrdemDesmontagem> PorEmpresa(this ISpecification<OrdemDesmontagem> specification, object empresaReferencia)
        {
            // The object argument is cast to string, so a non-string value throws
            // InvalidCastException. A null value stays null and skips the filter.
            var empresa = (string)empresaReferencia;

            if (!string.IsNullOrEmpty(empresa))
            {
                // The company id is parsed with MongoDB's ObjectId.Parse and compared with
                // EmpresaReferencia for equality.
                var specificationEmpresaEntrada = new DirectSpecification<OrdemDesmontagem>(x => x.EmpresaReferencia.Equals(MongoDB.Bson.ObjectId.Parse(empresa)));

                return specification.And(specificationEmpresaEntrada);
            }
            return specification;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDataEmissao(this ISpecification<OrdemDesmontagem> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<OrdemDesmontagem>(specification, PorDataEmissao(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorNumero(this ISpecification<OrdemDesmontagem> specification, long numero)
        {
            // Exact equality on Numero. There is no empty or zero shortcut, so a numero of 0 only
            // matches orders numbered 0.
            return specification.And(new DirectSpecification<OrdemDesmontagem>(x => x.Numero.Equals(numero)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> PorDataEmissao(DateTime dataInicial, DateTime dataFinal)
        {
            // Unlike PorDataHoraEmissao, the bounds are used as given, with no Date truncation or
            // ToFinalDia adjustment. A dataFinal of 10:00 on a given day excludes orders emitted
            // at 15:00 that day.
            var specDataInicial = new DirectSpecification<OrdemDesmontagem>(s => s.DataHoraEmissao >= dataInicial);
            var specDataFinal = new DirectSpecification<OrdemDesmontagem>(s => s.DataHoraEmissao <= dataFinal);
            return new AndSpecification<OrdemDesmontagem>(specDataInicial, specDataFinal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<OrdemDesmontagem> ObterAvancadoSpecification(SituacaoMovimentacao situacao,
            TipoBuscaNumero tipoBuscaNumero,
            string numero, DateTime dataInicial, DateTime dataFinal, string produtoDescricao, string descricao, string idEmpresa)
        {
            ISpecification<OrdemDesmontagem> specification;

            if (HelperObject.Is<Todos>(situacao))
            {
                specification = EntityBaseSpecification<OrdemDesmontagem>.All()
                    .PorEmpresa(idEmpresa)
                    .PorDataEmissao(dataInicial, dataFinal)
                    .PorProdutoProduzidoDescricao(produtoDescricao)
                    .PorDescricao(descricao);
            }
            else
            {
                // Otherwise the situation's Codigo goes through PorSituacao, so a Codigo of 2 also
                // admits code 22 and a Codigo of 99 matches everything.
                specification = EntityBaseSpecification<OrdemDesmontagem>.All()
                    .PorEmpresa(idEmpresa)
                    .PorDataEmissao(dataInicial, dataFinal)
                    .PorSituacao(situacao.Codigo)
                    .PorProdutoProduzidoDescricao(produtoDescricao)
                    .PorDescricao(descricao);
            }

            // The number filter is added only for the Especifico search type. The string is
            // converted with ToInt before being compared with Numero.
            if (HelperObject.Is<Especifico>(tipoBuscaNumero))
            {
                specification = specification.PorNumero(numero.ToInt());
            }

            return specification;
        }
    }
}
