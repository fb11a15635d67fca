/*
 * Builds composable query filters over RegistroPafEcf records by wrapping lambda predicates in
 * DirectSpecification objects. Most predicates come in two overloads: a static one that returns
 * the bare filter, and an extension on ISpecification that joins that filter to the caller's chain
 * with And. Date filters widen a day with Date and ToFinalDia. Creation-date filtering compares
 * ObjectId values instead of a date field. Many predicates cast Registro (or the record itself) to
 * one concrete record class, so they apply only to sets of that shape. Every method is marked
 * NoInlining, so the JIT keeps each as its own call.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public static class RegistroPafEcfSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataMovimento(
            this ISpecification<RegistroPafEcf> specification,
            DateTime dataInicial, DateTime dataFinal
        )
        {
            // The two-date static overload is used unchanged, so both bounds keep their time of
            // day rather than being widened to whole days.
            return specification.And(PorDataMovimento(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataHoraAbertura(
            this ISpecification<RegistroPafEcf> specification,
            DateTime dataInicial, DateTime dataFinal
        )
        {
            // && binds tighter than ||, so this is two inclusive ranges joined by OR. The first
            // reads Registro as RegistroS2 and the second as RegistroS3. Each range runs from
            // dataInicial at midnight to dataFinal.ToFinalDia().
            return specification.And(
                new DirectSpecification<RegistroPafEcf>(x => 
                    ((RegistroS2)x.Registro).DataHoraDeAbertura >= dataInicial.Date && ((RegistroS2)x.Registro).DataHoraDeAbertura <= dataFinal.ToFinalDia()
                    || ((RegistroS3)x.Registro).DataHoraDeAbertura >= dataInicial.Date && ((RegistroS3)x.Registro).DataHoraDeAbertura <= dataFinal.ToFinalDia()
                )
            );
        }
        /// <summary>
        /// The bounds are inclusive and taken exactly as passed. For example, dataFinal = 10 Mar
        /// 00:00 excludes a movement at 10 Mar 09:00, unlike the one-date overload, which truncates
        /// with Date.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataMovimento(
            DateTime dataInicial, DateTime dataFinal
        )
            => new DirectSpecification<RegistroPafEcf>(x => x.DataMovimento >= dataInicial && x.DataMovimento <= dataFinal);
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorEmpresa(
            this ISpecification<RegistroPafEcf> specification,
            ObjectId empresaReferencia
        )
        {
            // ObjectId equality is by value, so any record whose EmpresaReferencia holds the same
            // id matches.
            return specification.And(
                new DirectSpecification<RegistroPafEcf>(x => x.EmpresaReferencia.Equals(empresaReferencia))
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorMovimentacaoRegistroD(
            this ISpecification<RegistroPafEcf> specification,
            ObjectId movimentacaoReferencia
        )
        {
            // The type test comes first, so MovimentacaoReferencia is only read from records that
            // actually are RegistroD. Every other record type fails the predicate.
            return specification.And(
                new DirectSpecification<RegistroPafEcf>(
                        x => x is RegistroD && ((RegistroD)x).MovimentacaoReferencia.Equals(movimentacaoReferencia)
                    )
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorMovimentacaoRegistroJ(
            this ISpecification<RegistroPafEcf> specification,
            ObjectId movimentacaoReferencia
        )
        {
            // Same shape as the RegistroD filter: non-RegistroJ records are rejected before the
            // cast.
            return specification.And(
                new DirectSpecification<RegistroPafEcf>(
                        x => x is RegistroJ && ((RegistroJ)x).MovimentacaoReferencia.Equals(movimentacaoReferencia)
                    )
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataMovimentoMenorIgual(
            this ISpecification<RegistroPafEcf> specification,
            DateTime data
        )
        {
            // The bound is inclusive and not truncated, so movements later on the same day as data
            // are excluded when data carries a time.
            var especificacao = new DirectSpecification<RegistroPafEcf>(x => x.DataMovimento <= data);
            return specification.And(especificacao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorNumeroFabricacao(
            this ISpecification<RegistroPafEcf> specification,
            string numeroFabricacao
        )
        {
            return specification.And(PorNumeroFabricacao(numeroFabricacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataInclusao(
            this ISpecification<RegistroPafEcf> specification,
            DateTime dataInicial, DateTime dataFinal
        )
        {
            return specification.And(PorDataInclusao(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataInclusao(
            DateTime dataInicial, DateTime dataFinal
        )
        {
            // A MongoDB ObjectId starts with its creation timestamp in seconds, and ObjectIds
            // compare on that timestamp first. Ids generated from the two bounds therefore frame a
            // creation-time range.
            ObjectId inicial = ObjectId.GenerateNewId(dataInicial.Date);
            ObjectId final = ObjectId.GenerateNewId(dataFinal.ToFinalDia());

            // Filters on Id rather than on a date field, so it selects records by when their Id
            // was generated. For example, 1 Mar to 3 Mar covers ids from 1 Mar 00:00 up to the
            // ToFinalDia() value of 3 Mar.
            return new DirectSpecification<RegistroPafEcf>(
                x =>
                   x.Id >= inicial &&
                   x.Id <= final
                   
                );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorNumeroFabricacao(
            string numeroFabricacao
        )
        {
            // A null, empty or all-whitespace value adds no restriction: TrueSpecification matches
            // every record.
            if (string.IsNullOrWhiteSpace(numeroFabricacao))
            {
                return new TrueSpecification<RegistroPafEcf>();
            }

            // Only RegistroR records are tested. Any other record type passes, so this narrows
            // RegistroR entries to one fabrication number and keeps the rest.
            return new DirectSpecification<RegistroPafEcf>(
                x => !(x is RegistroR) ||
                     ((RegistroR)x).NumeroFabricacao == numeroFabricacao
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorTipoRegistro<T>(
            this ISpecification<RegistroPafEcf> specification
        )
        {
            return specification.And(PorTipoRegistro<T>());
        }

        /// <summary>
        /// typeof(T).Name is the simple class name without namespace, e.g. "RegistroR04", so Tipo
        /// must hold exactly that string. For a generic T the name carries a backtick suffix such
        /// as "List`1".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorTipoRegistro<T>(
        )
            => new DirectSpecification<RegistroPafEcf>(x => x.Tipo == typeof(T).Name);


        /// <summary>
        /// Covers the whole calendar day of data. 10 Mar 15:30 gives the range 10 Mar 00:00 to
        /// ToFinalDia() of 10 Mar, with both ends inclusive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataMovimento(
            DateTime data
        )
            => new DirectSpecification<RegistroPafEcf>(x => x.DataMovimento >= data.Date && x.DataMovimento <= data.ToFinalDia());

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataMovimento(
            this ISpecification<RegistroPafEcf> specification,
            DateTime data
        )
        {
            return specification.And(PorDataMovimento(data));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> ComDataMovimentoMaiorQueData(
            this ISpecification<RegistroPafEcf> specification,
            DateTime data
        )
        {
            // Strictly greater than midnight of data, so records later that same day still pass.
            // With data = 10 Mar 15:00, a movement at 10 Mar 08:00 matches, while one at exactly
            // 10 Mar 00:00 does not.
            return specification.And(new DirectSpecification<RegistroPafEcf>(x => x.DataMovimento > data.Date));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDenominacaoReducaoZ(
            this ISpecification<RegistroPafEcf> specification
        )
        {
            // Registro is read as RegistroR06; in-memory evaluation of this cast throws
            // InvalidCastException for other record types. Both sides are compared as int, so the
            // two enum values match by number.
            return specification.And(
                new DirectSpecification<RegistroPafEcf>(
                    x => (int)((RegistroR06)x.Registro).Denominacao == (int)MeioPagamentoDenominacao.ReducaoZ
                )
            );
        }

        /// <summary>
        /// The inverse of PorTipoRegistro: it keeps every record whose Tipo string is not the
        /// simple name of T.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorTipoDiferenteRegistro<T>()
            => new DirectSpecification<RegistroPafEcf>(x => x.Tipo != typeof(T).Name);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorTipoDiferenteRegistro<T>(
            this ISpecification<RegistroPafEcf> specification
        )
        {
            return specification.And(PorTipoDiferenteRegistro<T>());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorCoo(
            this ISpecification<RegistroPafEcf> specification,
            int coo
        )
        {
            return specification.And(PorCoo(coo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorRegistroR06Coo(
            this ISpecification<RegistroPafEcf> specification,
            int coo
        )
        {
            // Reads COO from RegistroR06. PorCoo reads the same-named field from RegistroR04, so
            // the two are not interchangeable.
            return specification.And(
                new DirectSpecification<RegistroPafEcf>(
                    x => ((RegistroR06)x.Registro).COO == coo
                )
            );
        }

        /// <summary>
        /// Registro is cast to RegistroR04, so this predicate fits sets already limited to that
        /// record type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorCoo(
            int coo
        )
            => new DirectSpecification<RegistroPafEcf>(x => ((RegistroR04)x.Registro).COO == coo);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorRegistroR02Crz(
            this ISpecification<RegistroPafEcf> specification,
            int crz
        )
        {
            return specification.And(PorRegistroR02Crz(crz));
        }

        /// <summary>
        /// Matches RegistroR02 entries by CRZ. The cast carries the same single-type precondition
        /// as the other Registro casts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorRegistroR02Crz(
            int crz
        )
            => new DirectSpecification<RegistroPafEcf>(x => ((RegistroR02)x.Registro).CRZ == crz);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorRegistroR03Crz(
            this ISpecification<RegistroPafEcf> specification,
            int crz
        )
        {
            return specification.And(PorRegistroR03Crz(crz));
        }

        /// <summary>
        /// Same CRZ match as the R02 version, but read from RegistroR03.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorRegistroR03Crz(
            int crz
        )
            => new DirectSpecification<RegistroPafEcf>(x => ((RegistroR03)x.Registro).CRZ == crz);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorCcf(
            this ISpecification<RegistroPafEcf> specification,
            long ccf
        )
        {
            return specification.And(PorCcf(ccf));
        }

        /// <summary>
        /// The long argument is compared with CCFOuCVCOuCBP of RegistroR04; any record of another
        /// shape cannot satisfy the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorCcf(
            long ccf
        )
            => new DirectSpecification<RegistroPafEcf>(x => ((RegistroR04)x.Registro).CCFOuCVCOuCBP == ccf);


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> Or(
            this ISpecification<RegistroPafEcf> specificationLeft,
            ISpecification<RegistroPafEcf> specificationRight
        )
        {
            // Left and right are kept in the order given and wrapped as one OrSpecification, so
            // the result can be chained further with the other extensions.
            return new OrSpecification<RegistroPafEcf>(specificationLeft, specificationRight);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> And(
            this ISpecification<RegistroPafEcf> specificationLeft,
            ISpecification<RegistroPafEcf> specificationRight
        )
        {
            // Wraps both sides in an AndSpecification with the existing chain on the left and the
            // new filter on the right.
            return new AndSpecification<RegistroPafEcf>(specificationLeft, specificationRight);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorIdsProdutoServico(
            this ISpecification<RegistroPafEcf> specification,
            System.Collections.Generic.IEnumerable<string> idsProdutosServicos
        )
        {
            // The default is a match-all filter, so an absent list leaves the chain's result
            // unchanged.
            var especificacao = new TrueSpecification<RegistroPafEcf>() as ISpecification<RegistroPafEcf>;
            
            // An empty list yields no items here, so the match-all default stays instead of a
            // Contains test that nothing could satisfy.
            if (idsProdutosServicos.ToListEmptyWhenNull().Any())
            {
                // The lambda captures the caller's idsProdutosServicos sequence itself, not the
                // list used for the emptiness check, so it is enumerated again each time the
                // predicate runs.
                especificacao = new DirectSpecification<RegistroPafEcf>(
                    x => idsProdutosServicos.Contains(((RegistroE2)x.Registro).ProdutoServicoReferencia)
                );
            }

            return specification.And(especificacao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorNumeroMesaContaCliente(
            this ISpecification<RegistroPafEcf> specification,
            long numeroMesaContaCliente)
        {
            return specification.And(PorNumeroMesaContaCliente(numeroMesaContaCliente));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorNumeroMesaContaCliente(
            long numeroMesaContaCliente
        )
        {
            // Registro is read as RegistroS2 and compared with the long table or account number
            // for equality.
            return new DirectSpecification<RegistroPafEcf>(x =>
                ((RegistroS2)x.Registro).NumeroMesaContaCliente == numeroMesaContaCliente);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorSituacaoMesaContaCliente(
            this ISpecification<RegistroPafEcf> specification,
            SituacaoMesaConta situacaoMesaContaCliente
        )
        {
            return specification.And(PorSituacaoMesaContaCliente(situacaoMesaContaCliente));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorSituacaoMesaContaCliente(
            SituacaoMesaConta situacaoMesaContaCliente
        )
        {
            // Unlike most filters here, the record itself is cast to RegistroS rather than its
            // Registro property. Situacao and the argument are compared by their integer values.
            return new DirectSpecification<RegistroPafEcf>(x =>
                (int)((RegistroS)x).Situacao == (int)situacaoMesaContaCliente);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorDataHoraEstoque(
            this ISpecification<RegistroPafEcf> specification,
            DateTime data
        )
        {
            // Limits the RegistroE3 stock timestamp to the single day of data, from midnight to
            // ToFinalDia(), both inclusive.
            return specification.And(
                new DirectSpecification<RegistroPafEcf>(
                    x => ((RegistroE3)x.Registro).DataHoraDoEstoque >= data.Date &&
                         ((RegistroE3)x.Registro).DataHoraDoEstoque <= data.ToFinalDia()
                )
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroPafEcf> PorTotalizadorParcial(
            this ISpecification<RegistroPafEcf> specification,
            string totalizador
        )
        {
            // String Equals is ordinal and case-sensitive, so "T01" and "t01" do not match. A null
            // TotalizadorParcial would make this call throw if it runs in memory.
            return specification.And(
                new DirectSpecification<RegistroPafEcf>(
                    x => ((RegistroR03)x.Registro).TotalizadorParcial.Equals(totalizador)
                )
            );
        }
    }
}
