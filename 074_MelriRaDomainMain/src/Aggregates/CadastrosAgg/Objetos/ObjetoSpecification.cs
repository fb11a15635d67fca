/*
 * Builds query specifications over Objeto. The static factories wrap one predicate in a
 * DirectSpecification. The extension methods take an existing specification as the left operand of
 * an AndSpecification and add one predicate, so filters are narrowed one condition at a time.
 */
using System;
using System.Linq.Expressions;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos
{
    public static class ObjetoSpecification
    {
        public static Specification<Objeto> Ativo()
        {
            var specification = new DirectSpecification<Objeto>(p => p.Ativo);

            return specification;
        }

        /// <summary>
        /// Same predicate as Ativo, but joined by AND to the given specification instead of
        /// standing alone.
        /// </summary>
        public static Specification<Objeto> PorAtivo(this ISpecification<Objeto> specification)
        {
            var specDireta = new DirectSpecification<Objeto>(x => x.Ativo);
            return new AndSpecification<Objeto>(specification, specDireta);
        }

        public static Specification<Objeto> PorPessoa(string pessoaReferencia)
        {
            // The string reference is converted with HelperObjectId.TryParseReferencia once, when
            // the specification is built, and is then matched with Equals against each
            // PessoaReferencia.
            var specification = new DirectSpecification<Objeto>(p => p.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia)));
            return specification;
        }

        public static ISpecification<Objeto> VersaoMaiorQue(this ISpecification<Objeto> specification, TimeSpan versao)
        {
            // The comparison is strict: an Objeto whose Versao equals versao does not match.
            var right = new DirectSpecification<Objeto>(p => p.Versao > versao);

            return new AndSpecification<Objeto>(specification, right);
        }

        public static Specification<Objeto> PorTipoLocacao(bool isLocacao)
        {
            var specification = new DirectSpecification<Objeto>(p => p.Locacao.Equals(isLocacao));
            return specification;
        }

        public static Specification<Objeto> PorPlaca(this ISpecification<Objeto> specification, string placa)
        {
            // The type test comes before the cast, so when this is evaluated as C# the && stops on
            // non-vehicle objects and the cast never fails.
            var right = new DirectSpecification<Objeto>(x => x is ObjetoVeiculo && ((ObjetoVeiculo)x).Placa.Equals(placa));
            return new AndSpecification<Objeto>(specification, right);
        }
    }
}
