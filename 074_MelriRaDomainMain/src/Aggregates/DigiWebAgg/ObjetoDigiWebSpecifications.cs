/*
 * Builds query filters over ObjetoDigiWeb records as chainable extension methods on
 * ISpecification<ObjetoDigiWeb>. Each method takes the caller's specification, pairs it with a new
 * DirectSpecification through AndSpecification, and returns that new wrapper, so calls can be
 * strung together, for example a base specification followed by Pessoas() and then PorPessoa(id).
 * The parameterless methods test only the runtime subtype of a record. The Por… methods test the
 * subtype and also compare the record's Referencia with a given ObjectId. No state is kept between
 * calls.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg
{
    /// <summary>
    /// Being static with no fields, the class holds nothing between calls, and each method builds a
    /// fresh AndSpecification rather than returning the argument it received.
    /// </summary>
    public static class ObjetoDigiWebSpecifications
    {

        /// <summary>
        /// Keeps records whose runtime type is EmpresaSincronizacao, since the is test also accepts
        /// any subclass of it. PorEmpresa applies the same type test together with an id match, so
        /// Emitentes() is not needed before it.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> Emitentes(this ISpecification<ObjetoDigiWeb> specification)
        {
            ISpecification<ObjetoDigiWeb> emitentes = specification;
            // The caller's specification is the first operand and the type test the second, so
            // whatever the caller had already built is carried into the result.
            emitentes = new AndSpecification<ObjetoDigiWeb>(emitentes, new DirectSpecification<ObjetoDigiWeb>(x => x is EmpresaSincronizacao));
            return emitentes;
        }

        public static ISpecification<ObjetoDigiWeb> Usuarios(this ISpecification<ObjetoDigiWeb> specification)
        {
            ISpecification<ObjetoDigiWeb> usuario = specification;
            // Same shape as Emitentes, testing for UsuarioSincronizacao instead.
            usuario = new AndSpecification<ObjetoDigiWeb>(usuario, new DirectSpecification<ObjetoDigiWeb>(x => x is UsuarioSincronizacao));
            return usuario;
        }

        /// <summary>
        /// This is the only type filter here without a Por… counterpart, so this class offers no
        /// way to pick a single price table by id.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> TabelasPreco(this ISpecification<ObjetoDigiWeb> specification)
        {
            ISpecification<ObjetoDigiWeb> tabelaPRecos = specification;
            tabelaPRecos = new AndSpecification<ObjetoDigiWeb>(tabelaPRecos, new DirectSpecification<ObjetoDigiWeb>(x => x is TabelaPrecoSincronizacao));
            return tabelaPRecos;
        }

        public static ISpecification<ObjetoDigiWeb> FormasPagamento(this ISpecification<ObjetoDigiWeb> specification)
        {
            ISpecification<ObjetoDigiWeb> formasPagamento = specification;
            formasPagamento = new AndSpecification<ObjetoDigiWeb>(formasPagamento, new DirectSpecification<ObjetoDigiWeb>(x => x is FormaPagamentoSincronizacao));
            return formasPagamento;
        }

        /// <summary>
        /// Tests for CentroCustoSincronizacao; PorCentroCusto adds the id comparison.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> CentrosCusto(this ISpecification<ObjetoDigiWeb> specification)
        {
            ISpecification<ObjetoDigiWeb> centrosCusto = specification;
            centrosCusto = new AndSpecification<ObjetoDigiWeb>(centrosCusto, new DirectSpecification<ObjetoDigiWeb>(x => x is CentroCustoSincronizacao));
            return centrosCusto;
        }

        public static ISpecification<ObjetoDigiWeb> PlanosConta(this ISpecification<ObjetoDigiWeb> specification)
        {
            ISpecification<ObjetoDigiWeb> planosConta = specification;
            planosConta = new AndSpecification<ObjetoDigiWeb>(planosConta, new DirectSpecification<ObjetoDigiWeb>(x => x is PlanoContaSincronizacao));
            return planosConta;
        }

        public static ISpecification<ObjetoDigiWeb> Contas(this ISpecification<ObjetoDigiWeb> specification)
        {
            ISpecification<ObjetoDigiWeb> contas = specification;
            contas = new AndSpecification<ObjetoDigiWeb>(contas, new DirectSpecification<ObjetoDigiWeb>(x => x is ContaSincronizacao));
            return contas;
        }

        /// <summary>
        /// Tests for PessoaSincronizacao; PorPessoa adds the id comparison.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> Pessoas(this ISpecification<ObjetoDigiWeb> specification)
        {
            ISpecification<ObjetoDigiWeb> pessoas = specification;
            pessoas = new AndSpecification<ObjetoDigiWeb>(pessoas, new DirectSpecification<ObjetoDigiWeb>(x => x is PessoaSincronizacao));
            return pessoas;
        }

        /// <summary>
        /// The type test and the id comparison sit in one predicate, so a record of another subtype
        /// whose Referencia equals empresaId is still rejected. Example with empresaId A: an
        /// EmpresaSincronizacao referencing A passes, one referencing B fails, and a
        /// UsuarioSincronizacao referencing A fails.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorEmpresa(this ISpecification<ObjetoDigiWeb> specification, ObjectId empresaId)
        {
            ISpecification<ObjetoDigiWeb> emitenteEspecification = specification;
            emitenteEspecification = new AndSpecification<ObjetoDigiWeb>(emitenteEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is EmpresaSincronizacao && x.Referencia.Equals(empresaId)));
            return emitenteEspecification;
        }

        /// <summary>
        /// Chaining two Por… filters requires one record to pass both predicates. So
        /// PorEmpresa(a).PorUsuario(b) keeps only records that are both EmpresaSincronizacao and
        /// UsuarioSincronizacao, with Referencia equal to both a and b.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorUsuario(this ISpecification<ObjetoDigiWeb> specification, ObjectId usuarioId)
        {
            ISpecification<ObjetoDigiWeb> usuarioEspecification = specification;
            usuarioEspecification = new AndSpecification<ObjetoDigiWeb>(usuarioEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is UsuarioSincronizacao && x.Referencia.Equals(usuarioId)));
            return usuarioEspecification;
        }

        /// <summary>
        /// Tests FormaPagamentoSincronizacao together with Referencia equal to formaPagamentoId.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorFormaPagamento(this ISpecification<ObjetoDigiWeb> specification, ObjectId formaPagamentoId)
        {
            ISpecification<ObjetoDigiWeb> formaPagamentoEspecification = specification;
            formaPagamentoEspecification = new AndSpecification<ObjetoDigiWeb>(formaPagamentoEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is FormaPagamentoSincronizacao && x.Referencia.Equals(formaPagamentoId)));
            return formaPagamentoEspecification;
        }


        public static ISpecification<ObjetoDigiWeb> PorCentroCusto(this ISpecification<ObjetoDigiWeb> specification, ObjectId centroCustoId)
        {
            ISpecification<ObjetoDigiWeb> centroCudoEspecification = specification;
            centroCudoEspecification = new AndSpecification<ObjetoDigiWeb>(centroCudoEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is CentroCustoSincronizacao && x.Referencia.Equals(centroCustoId)));
            return centroCudoEspecification;
        }

        /// <summary>
        /// Tests PlanoContaSincronizacao together with Referencia equal to planoContaId.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorPlanoConta(this ISpecification<ObjetoDigiWeb> specification, ObjectId planoContaId)
        {
            ISpecification<ObjetoDigiWeb> planoContaEspecification = specification;
            planoContaEspecification = new AndSpecification<ObjetoDigiWeb>(planoContaEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is PlanoContaSincronizacao && x.Referencia.Equals(planoContaId)));
            return planoContaEspecification;
        }

        /// <summary>
        /// Tests ContaSincronizacao; like the other Por… methods, it matches on Referencia and not
        /// on any id of the record itself.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorConta(this ISpecification<ObjetoDigiWeb> specification, ObjectId contaId)
        {
            ISpecification<ObjetoDigiWeb> contaEspecification = specification;
            contaEspecification = new AndSpecification<ObjetoDigiWeb>(contaEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is ContaSincronizacao && x.Referencia.Equals(contaId)));
            return contaEspecification;
        }

        public static ISpecification<ObjetoDigiWeb> PorPessoa(this ISpecification<ObjetoDigiWeb> specification, ObjectId pessoaId)
        {
            ISpecification<ObjetoDigiWeb> pessoaEspecification = specification;
            pessoaEspecification = new AndSpecification<ObjetoDigiWeb>(pessoaEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is PessoaSincronizacao && x.Referencia.Equals(pessoaId)));
            return pessoaEspecification;
        }

        /// <summary>
        /// Tests ObjetoSincronizacao, a subtype that has no parameterless filter in this class.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorObjeto(this ISpecification<ObjetoDigiWeb> specification, ObjectId objetoId)
        {
            ISpecification<ObjetoDigiWeb> objetoEspecification = specification;
            objetoEspecification = new AndSpecification<ObjetoDigiWeb>(objetoEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is ObjetoSincronizacao && x.Referencia.Equals(objetoId)));
            return objetoEspecification;
        }

        /// <summary>
        /// Tests RecebimentoSincronizacao; there is no type-only filter for this subtype here, so
        /// this method is the only way this class narrows to it.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorRecebimento(this ISpecification<ObjetoDigiWeb> specification, ObjectId recebimentoId)
        {
            ISpecification<ObjetoDigiWeb> recebimentoEspecification = specification;
            recebimentoEspecification = new AndSpecification<ObjetoDigiWeb>(recebimentoEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is RecebimentoSincronizacao && x.Referencia.Equals(recebimentoId)));
            return recebimentoEspecification;
        }


        /// <summary>
        /// Mirrors PorRecebimento for PagamentoSincronizacao.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorPagamento(this ISpecification<ObjetoDigiWeb> specification, ObjectId pagamentoId)
        {
            ISpecification<ObjetoDigiWeb> pagamentoEspecification = specification;
            pagamentoEspecification = new AndSpecification<ObjetoDigiWeb>(pagamentoEspecification, new DirectSpecification<ObjetoDigiWeb>(x => x is PagamentoSincronizacao && x.Referencia.Equals(pagamentoId)));
            return pagamentoEspecification;
        }


        /// <summary>
        /// Tests MovimentacaoSincronizacao. It is a different subtype from the
        /// MovimentoContaSincronizacao tested by PorMovimentacoConta, so an id passed to the wrong
        /// one of the two matches nothing of the intended kind.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorMovimentacao(this ISpecification<ObjetoDigiWeb> specification, ObjectId movimentacaoId)
        {
            ISpecification<ObjetoDigiWeb> movimentacaoEspecificacao = specification;
            movimentacaoEspecificacao = new AndSpecification<ObjetoDigiWeb>(movimentacaoEspecificacao, new DirectSpecification<ObjetoDigiWeb>(x => x is MovimentacaoSincronizacao && x.Referencia.Equals(movimentacaoId)));
            return movimentacaoEspecificacao;
        }

        /// <summary>
        /// The method name speaks of a registro de abastecimento, and the type it tests is
        /// AbastecimentoSincronizacao.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorRegistroAbastecimento(this ISpecification<ObjetoDigiWeb> specification, ObjectId registroAbastecimentoId)
        {
            ISpecification<ObjetoDigiWeb> registroAbastecimento = specification;
            registroAbastecimento = new AndSpecification<ObjetoDigiWeb>(registroAbastecimento, new DirectSpecification<ObjetoDigiWeb>(x => x is AbastecimentoSincronizacao && x.Referencia.Equals(registroAbastecimentoId)));
            return registroAbastecimento;
        }

        /// <summary>
        /// This method reuses the local name from PorMovimentacao but filters on
        /// MovimentoContaSincronizacao with movimentoContaId.
        /// </summary>
        public static ISpecification<ObjetoDigiWeb> PorMovimentacoConta(this ISpecification<ObjetoDigiWeb> specification, ObjectId movimentoContaId)
        {
            ISpecification<ObjetoDigiWeb> movimentacaoEspecificacao = specification;
            movimentacaoEspecificacao = new AndSpecification<ObjetoDigiWeb>(movimentacaoEspecificacao, new DirectSpecification<ObjetoDigiWeb>(x => x is MovimentoContaSincronizacao && x.Referencia.Equals(movimentoContaId)));
            return movimentacaoEspecificacao;
        }
    }
}
