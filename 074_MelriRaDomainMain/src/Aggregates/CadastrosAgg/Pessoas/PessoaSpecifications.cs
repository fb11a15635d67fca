/*
 * Builds reusable query predicates over the Pessoa hierarchy, which includes Emitente, Filial,
 * Matriz and Fisica, as Specification<Pessoa> objects. The parameterless and value-only methods
 * start a predicate. The extension overloads wrap the given specification with a new condition in
 * an AndSpecification, so calls chain, as in
 * spec.PorColaboradorIndustria().PorDataAdmissao(inicio, fim). No state is shared: each call
 * builds new specification objects, and the lambdas capture the arguments passed in.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public static partial class PessoaSpecifications
    {
        /// <summary>
        /// Matches only active records, using the shared EntitySpecification rule, whose main
        /// address search data contains the given text through Contains.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorEnderecoPrincipal(string informacao)
            => new AndSpecification<Pessoa>(
                    EntitySpecification<Pessoa>.Ativo(),
                    new DirectSpecification<Pessoa>(p => p.Carteira.EnderecoPrincipal
                                                          .InformacoesPesquisa.Contains(informacao)));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorEmitente()
            => new DirectSpecification<Pessoa>(x => x is Emitente);

        /// <summary>
        /// Chainable form of PorEmitente(): the incoming specification must also hold.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorEmitente(this ISpecification<Pessoa> specification)
            => new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => x is Emitente));

        /// <summary>
        /// Checks the Ativo flag directly instead of going through
        /// EntitySpecification&lt;Pessoa&gt;.Ativo() as PorEnderecoPrincipal does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorAtivo(this ISpecification<Pessoa> specification)
            => new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => x.Ativo));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Filiais()
            => new DirectSpecification<Pessoa>(x => x is Filial);

        /// <summary>
        /// Excludes one emitter by Id, so a company can list every other emitter but itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> EmpresasExceto(ObjectId empresaReferencia)
            => new DirectSpecification<Pessoa>(x => x is Emitente && x.Id != empresaReferencia);

        /// <summary>
        /// Checks the type with is before casting, so a legal entity never reaches the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorColaboradorIndustria()
            => new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).ColaboradorIndustria != null);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorColaboradorIndustria(this ISpecification<Pessoa> specification)
            => new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).ColaboradorIndustria != null));

        /// <summary>
        /// Both bounds are inclusive. dataInicial is cut to midnight with .Date, so 10:30 on the
        /// start day still admits hires from 00:00 that day. The upper bound is whatever ToFinalDia
        /// returns for dataFinal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorDataAdmissao(this ISpecification<Pessoa> specification, DateTime dataInicial, DateTime dataFinal)
            => new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).ColaboradorIndustria != null && ((Fisica)x).ColaboradorIndustria.DataAdmissao >= dataInicial.Date && ((Fisica)x).ColaboradorIndustria.DataAdmissao <= dataFinal.ToFinalDia()));

            /// <summary>
            /// Keeps collaborators whose Producao flag is true. PorColaboradorAdministrativo is its
            /// exact negation, so the two split collaborators into two groups.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorColaboradorProducao(this ISpecification<Pessoa> specification)
           => new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => ((Fisica)x).ColaboradorIndustria.Producao));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorColaboradorAdministrativo(this ISpecification<Pessoa> specification)
           => new AndSpecification<Pessoa>(specification, new DirectSpecification<Pessoa>(x => !((Fisica)x).ColaboradorIndustria.Producao));

        /// <summary>
        /// Delegates to the single-argument overload so both forms share one predicate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorEmpresaReferencia(this ISpecification<Pessoa> specification, string idEmpresa)
            => new AndSpecification<Pessoa>(specification,
                                            PorEmpresaReferencia(idEmpresa));

        /// <summary>
        /// Converts idEmpresa with TryParseReferencia inside the predicate, then compares the
        /// result with EmpresaReferencia through Equals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> PorEmpresaReferencia(string idEmpresa)
            => new DirectSpecification<Pessoa>(x => ((Fisica)x).ColaboradorIndustria.EmpresaReferencia
                                                               .Equals(idEmpresa.TryParseReferencia()));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Entregadores()
            => new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).Entregador != null);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Frentistas()
             => new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).Frentista != null);

        /// <summary>
        /// Linq Contains on the array means an empty array matches no one. Codes must match
        /// Frentista.Codigo exactly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> Frentistas(string[] codigosFrentistas)
             => new DirectSpecification<Pessoa>(x => x is Fisica && ((Fisica)x).Frentista != null && codigosFrentistas.Contains(((Fisica)x).Frentista.Codigo));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorMatriz()
            => new DirectSpecification<Pessoa>(x => x.Ativo && x is Matriz);

        /// <summary>
        /// Being a supplier is shown by a non-null Fornecedor on any Pessoa, not by its subtype.
        /// InativoPorFornecedor is the same test with the Ativo flag reversed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorFornecedor()
            => new DirectSpecification<Pessoa>(x => x.Ativo && x.Fornecedor != null);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> AtivoPorContabilista()
            => new DirectSpecification<Pessoa>(x => x.Ativo && x is Fisica && ((Fisica)x).Contabilista != null);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Specification<Pessoa> InativoPorFornecedor()
            => new DirectSpecification<Pessoa>(x => !x.Ativo && x.Fornecedor != null);
    }
}
