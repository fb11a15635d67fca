/*
 * Builds composable query filters over OrdemProducao. Each static method wraps one predicate in a
 * DirectSpecification, and its extension overload chains that predicate onto an existing
 * specification through the local And, which wraps both sides in an AndSpecification. Several
 * filters return the input unchanged, or a TrueSpecification, when their argument is empty, so
 * callers can chain optional criteria without branching. ObterAvancadoSpecification puts these
 * pieces together into one search: company, emission period, an optional situation, product
 * description, description and, only in specific number mode, the order number.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    public static class OrdemProducaoSpecification
    {
        /// <summary>
        /// Delegates to the static overload, so the special codes 99 and 2 handled there apply here
        /// too.
        /// </summary>
        public static ISpecification<OrdemProducao> PorSituacao(this ISpecification<OrdemProducao> specification, int situacao)
        {
            return specification.And(PorSituacao(situacao));
        }

        public static ISpecification<OrdemProducao> PorDataHoraEmissao(
            this ISpecification<OrdemProducao> spedSpecification, DateTime dataInicial,
            DateTime dataFinal)
        {
            // The start bound drops the time of dataInicial through .Date and is strict, so an
            // order emitted exactly at midnight of the start day is not matched. The end bound is
            // inclusive of whatever ToFinalDia returns for dataFinal.
            return spedSpecification.And(new DirectSpecification<OrdemProducao>(x =>
                x.DataHoraEmissao > dataInicial.Date && x.DataHoraEmissao <= dataFinal.ToFinalDia()));
        }

        public static ISpecification<OrdemProducao> PorId(this ISpecification<OrdemProducao> specification,
            string ordemProducaoReferencia)
        {
            // An empty reference leaves the incoming specification untouched, which makes this
            // filter optional.
            if (string.IsNullOrEmpty(ordemProducaoReferencia)) return specification;
            return specification.And(new DirectSpecification<OrdemProducao>(x =>
                x.Id.Equals(
                    HelperObjectId.TryParseReferencia(ordemProducaoReferencia))));
        }

        /// <summary>
        /// The situation code picks one of three predicate shapes, as traced on the branches below.
        /// </summary>
        public static ISpecification<OrdemProducao> PorSituacao(int situacao)
        {
            // Code 99 adds no situation constraint. A TrueSpecification is returned instead of a
            // predicate on Situacao.
            if (situacao.Equals(99))
                return new TrueSpecification<OrdemProducao>();
            // Code 2 also accepts code 22. PorSituacao(2) matches orders whose Situacao.Codigo is
            // 2 or 22, while PorSituacao(5) matches only 5.
            if (situacao.Equals(2))
            {
                return new DirectSpecification<OrdemProducao>(x =>
                    x.Situacao.Codigo.Equals(situacao) || x.Situacao.Codigo.Equals(22));
            }

            return
                new DirectSpecification<OrdemProducao>(x =>
                    x.Situacao.Codigo.Equals(situacao));
        }

        public static ISpecification<OrdemProducao> PorSituacaoDiferente(this ISpecification<OrdemProducao> specification, int situacao)
        {
            return specification.And(PorSituacaoDiferente(situacao));
        }

        public static ISpecification<OrdemProducao> PorSituacaoDiferente(int situacao)
        {
            // This is a plain negation with no special codes. PorSituacaoDiferente(99) excludes
            // only code 99 and does not mean "all" as it does in PorSituacao.
            return
                new DirectSpecification<OrdemProducao>(x =>
                    !x.Situacao.Codigo.Equals(situacao));
        }

        public static ISpecification<OrdemProducao> PorDescricao(this ISpecification<OrdemProducao> specification, string descricao)
        {
            return specification.And(PorDescricao(descricao));
        }

        public static ISpecification<OrdemProducao> PorDescricao(string descricao)
        {
            // An empty search text yields a TrueSpecification, so no description constraint is
            // applied.
            if (string.IsNullOrEmpty(descricao)) return new TrueSpecification<OrdemProducao>();
            // Both sides are lowercased before Contains, giving a case-insensitive substring
            // match. For example, "ABC" finds a description "xabcx".
            return new DirectSpecification<OrdemProducao>(x => x.Descricao.ToLower().Contains(descricao.ToLower()));
        }

        public static ISpecification<OrdemProducao> PorProdutoProduzidoDescricao(this ISpecification<OrdemProducao> specification,
            string produtoProduzidoDescricao)
        {
            return specification.And(PorProdutoProduzidoDescricao(produtoProduzidoDescricao));
        }

        public static ISpecification<OrdemProducao> PorProdutoProduzidoDescricao(string produtoProduzidoDescricao)
        {
            // Same optional rule as PorDescricao: an empty text adds no constraint.
            if (string.IsNullOrEmpty(produtoProduzidoDescricao)) return new TrueSpecification<OrdemProducao>();
            // Case-insensitive substring match on the produced product's description, done the
            // same way as PorDescricao.
            return new DirectSpecification<OrdemProducao>(x =>
                x.ProdutoProduzidoDescricao.ToLower().Contains(produtoProduzidoDescricao.ToLower()));
        }

        public static ISpecification<OrdemProducao> PorProdutoProduzido(this ISpecification<OrdemProducao> specification,
            string produtoProduzidoId)
        {
            return specification.And(PorProdutoProduzido(produtoProduzidoId));
        }

        public static ISpecification<OrdemProducao> PorProdutoProduzido(string produtoProduzidoId)
        {
            // An empty id means no product filter is applied.
            if (string.IsNullOrEmpty(produtoProduzidoId)) return new TrueSpecification<OrdemProducao>();
            return new DirectSpecification<OrdemProducao>(x =>
                x.ProdutoProduzidoReferencia.Equals(
                    HelperObjectId.TryParseReferencia(produtoProduzidoId)));
        }

        /// <summary>
        /// This filter has no empty-input check. The comparison with the parsed parent reference is
        /// always added.
        /// </summary>
        public static ISpecification<OrdemProducao> PorOrdemProducaoReferenciaParent(string ordemProducaoReferenciaParent)
        {
            return new DirectSpecification<OrdemProducao>(x =>
                x.OrdemProducaoReferenciaParent.Equals(
                    HelperObjectId.TryParseReferencia(ordemProducaoReferenciaParent)));
        }

        public static ISpecification<OrdemProducao> PorItemEstoque(
            this ISpecification<OrdemProducao> specification,
            string itemEstoqueId)
        {
            return specification.And(PorItemEstoque(itemEstoqueId));
        }

        public static ISpecification<OrdemProducao> PorItemEstoque(
            string itemEstoqueId)
        {
            // Matches when at least one stock item of the produced product has an Id equal to the
            // parsed itemEstoqueId. Other items are ignored.
            return new DirectSpecification<OrdemProducao>(x => x.ProdutoProduzidoEstoque.Itens.Any(i =>
                i.Id.Equals(
                    HelperObjectId.TryParseReferencia(itemEstoqueId))));
        }

        public static ISpecification<OrdemProducao> PorDesmontado(this ISpecification<OrdemProducao> specification)
        {
            return specification.And(PorDesmontado());
        }

        public static ISpecification<OrdemProducao> PorDesmontado()
        {
            // An order counts as disassembled whenever its Desmontagem is set, whatever its
            // contents.
            return new DirectSpecification<OrdemProducao>(x => x.Desmontagem != null);
        }

        public static ISpecification<OrdemProducao> Or(this ISpecification<OrdemProducao> specification1,
            ISpecification<OrdemProducao> specification2)
        {
            // Combines the two specifications so that either one may match.
            return new OrSpecification<OrdemProducao>(specification1, specification2);
        }

        public static ISpecification<OrdemProducao> And(this ISpecification<OrdemProducao> specification1,
            ISpecification<OrdemProducao> specification2)
        {
            // Every extension overload in this class chains through this method, so each filter
            // added narrows the result.
            return new AndSpecification<OrdemProducao>(specification1, specification2);
        }

        public static ISpecification<OrdemProducao> PorDesmontadoDataHoraInicio(DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are inclusive. The start is midnight of dataInicial and the end is
            // ToFinalDia of dataFinal, so a start time equal to midnight is matched here.
            return new DirectSpecification<OrdemProducao>(x =>
                x.Desmontagem.DataHoraInicio >=
                dataInicial.Date && x.Desmontagem.DataHoraInicio <= dataFinal.ToFinalDia());
        }

        public static ISpecification<OrdemProducao> PorDesmontadoDataHoraFim(DateTime dataInicial, DateTime dataFinal)
        {
            // Same inclusive window as the start-time filter, applied to Desmontagem.DataHoraFim.
            return new DirectSpecification<OrdemProducao>(x =>
                x.Desmontagem.DataHoraFim >= dataInicial.Date &&
                x.Desmontagem.DataHoraFim <= dataFinal.ToFinalDia());
        }

        public static ISpecification<OrdemProducao> PorColaborador(this ISpecification<OrdemProducao> spedSpecification,
            string colaborador)
        {
            // Matches when any stage has any collaborator whose PessoaReferencia equals the parsed
            // colaborador. No empty-input guard is applied.
            return spedSpecification.And(new DirectSpecification<OrdemProducao>(x =>
                x.Etapas.Any(y => y.Colaboradores.Any(s => s.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(colaborador))))));
        }

        public static ISpecification<OrdemProducao> PorEtapaDataHoraInicio(DateTime dataInicial, DateTime dataFinal)
        {
            // A single stage must satisfy both bounds. Two stages that each meet only one bound do
            // not make the order match.
            return new DirectSpecification<OrdemProducao>(i => i.Etapas.Any(x => x.DataHoraInicio >= dataInicial.Date && x.DataHoraInicio <= dataFinal.ToFinalDia()));
        }

        public static ISpecification<OrdemProducao> PorEtapaDataHoraFim(DateTime dataInicial, DateTime dataFinal)
        {
            // Same per-stage rule, applied to DataHoraFim.
            return new DirectSpecification<OrdemProducao>(i => i.Etapas.Any(x => x.DataHoraFim >= dataInicial.Date && x.DataHoraFim <= dataFinal.ToFinalDia()));
        }

        public static ISpecification<OrdemProducao> PorDesmontadoDataHoraInicio(
            this ISpecification<OrdemProducao> specification, DateTime dataInicial,
            DateTime dataFinal)
        {
            return specification.And(PorDesmontadoDataHoraInicio(dataInicial, dataFinal));
        }

        public static ISpecification<OrdemProducao> PorDesmontadoDataHoraFim(
            this ISpecification<OrdemProducao> specification, DateTime dataInicial,
            DateTime dataFinal)
        {
            return specification.And(PorDesmontadoDataHoraFim(dataInicial, dataFinal));
        }

        private static ISpecification<OrdemProducao> PorEmpresaReferencia(
            this ISpecification<OrdemProducao> specification, object referencia)
        {
            // The argument is typed object and cast to string. A null passes through as null and
            // is then treated as empty.
            var empresaReferencia = (string)referencia;
            if (!string.IsNullOrEmpty(empresaReferencia))
            {
                // Unlike the other reference filters, this one uses MongoDB's ObjectId.Parse
                // inside the predicate. A text that is not a valid ObjectId raises a
                // FormatException when the predicate runs.
                var spec = specification.And(new DirectSpecification<OrdemProducao>(x =>
                    x.EmpresaReferencia.Equals(ObjectId.Parse(empresaReferencia))));
                return spec;
            }
            // An empty company reference returns the specification unchanged, so no company filter
            // is applied.
            return specification;
        }

        /// <summary>
        /// Filtra pela data da emissão do documento
        /// </summary>
        public static ISpecification<OrdemProducao> PorDataEmissao(
            this ISpecification<OrdemProducao> specification, DateTime dataInicial,
            DateTime dataFinal)
        {
            // Delegates to the static overload, which uses the bounds exactly as given.
            return specification.And(PorDataEmissao(dataInicial, dataFinal));
        }

        public static ISpecification<OrdemProducao> PorNumero(
            this ISpecification<OrdemProducao> specification, long numero)
        {
            // Exact match on the order number.
            return specification.And(new DirectSpecification<OrdemProducao>(x =>
                x.Numero.Equals(numero)));
        }

        /// <summary>
        /// Filtra pela data da emissão do documento
        /// </summary>
        public static ISpecification<OrdemProducao> PorDataEmissao(DateTime dataInicial, DateTime dataFinal)
        {
            // The time of day in dataInicial is kept. Unlike PorDataHoraEmissao, no truncation to
            // midnight happens here.
            DirectSpecification<OrdemProducao> specInicio =
                new DirectSpecification<OrdemProducao>(s => s.DataHoraEmissao >= dataInicial);
            // The end bound is also used as given. A dataFinal at midnight excludes orders emitted
            // later that same day.
            DirectSpecification<OrdemProducao> specFim = new DirectSpecification<OrdemProducao>(s => s.DataHoraEmissao <= dataFinal);
            // Both inclusive bounds must hold together.
            return new AndSpecification<OrdemProducao>(specInicio, specFim);
        }

        public static ISpecification<OrdemProducao> ObterAvancadoSpecification(SituacaoMovimentacao situacao,
            TipoBuscaNumero tipoBuscaNumero, string numero, DateTime dataInicial, DateTime dataFinal,
            string produtoDescricao, string descricao, string idEmpresa)
        {
            ISpecification<OrdemProducao> spec;

            if (HelperObject.Is<Todos>(situacao))
                spec = EntityBaseSpecification<OrdemProducao>.All().PorEmpresaReferencia(idEmpresa).PorDataEmissao(dataInicial, dataFinal).
                    PorProdutoProduzidoDescricao(produtoDescricao).PorDescricao(descricao);
            else
                spec = EntityBaseSpecification<OrdemProducao>.All().PorEmpresaReferencia(idEmpresa).PorDataEmissao(dataInicial, dataFinal).
                    PorSituacao(((CodigoDescricao)situacao).Codigo).PorProdutoProduzidoDescricao(produtoDescricao).PorDescricao(descricao);

            // The number filter is added only in Especifico mode. The text is converted with
            // HelperString.ToInt and then widened to long for PorNumero.
            if (HelperObject.Is<Especifico>(tipoBuscaNumero))
            {
                spec = spec.PorNumero(HelperString.ToInt(numero));
            }

            return spec;
        }
    }
}
