/*
 * Builds filters over VendaSincronizacaoGalsazaPro records as composable specifications. Two
 * static methods start a chain from one condition. The extension methods wrap an existing
 * specification and one new condition in an AndSpecification, so calls such as
 * PorNaoSincronizado().PorEmpresa(id).PorNaoCancelada() narrow the match step by step. Every
 * combination here is an AND, so the order of chaining changes only how the specifications nest,
 * not which records match.
 */
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.GalsazaPro
{
    public static class VendaSincronizacaoGalsazaProSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<VendaSincronizacaoGalsazaPro> PorNaoSincronizado()
        {
            return new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.Sincronizado == false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<VendaSincronizacaoGalsazaPro> PorEmpresa(ObjectId idEmpresa)
        {
            // ObjectId is a value type, so Equals compares the id values rather than references.
            return new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.EmpresaReferencia.Equals(idEmpresa));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<VendaSincronizacaoGalsazaPro> PorEmpresa(this ISpecification<VendaSincronizacaoGalsazaPro> specification, ObjectId idEmpresa)
        {
            return new AndSpecification<VendaSincronizacaoGalsazaPro>(specification, new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.EmpresaReferencia.Equals(idEmpresa))); 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<VendaSincronizacaoGalsazaPro> PorNaoSincronizado(this ISpecification<VendaSincronizacaoGalsazaPro> specification)
        {
            return new AndSpecification<VendaSincronizacaoGalsazaPro>(specification, new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.Sincronizado == false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<VendaSincronizacaoGalsazaPro> PorSemErroDefinitivo(this ISpecification<VendaSincronizacaoGalsazaPro> specification)
        {
            // Keeps only records whose ErroDefinitivo flag is false.
            return new AndSpecification<VendaSincronizacaoGalsazaPro>(specification, new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.ErroDefinitivo == false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<VendaSincronizacaoGalsazaPro> PorCancelada(this ISpecification<VendaSincronizacaoGalsazaPro> specification)
        {
            // PorCancelada and PorNaoCancelada are opposites, so chaining both on one
            // specification matches nothing.
            return new AndSpecification<VendaSincronizacaoGalsazaPro>(specification, new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.Cancelada));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<VendaSincronizacaoGalsazaPro> PorNaoCancelada(this ISpecification<VendaSincronizacaoGalsazaPro> specification)
        {
            return new AndSpecification<VendaSincronizacaoGalsazaPro>(specification, new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.Cancelada == false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<VendaSincronizacaoGalsazaPro> PorDataInclusao(this ISpecification<VendaSincronizacaoGalsazaPro> specification, DateTime dataInicial, DateTime dataFinal)
        {
            // Truncating to Date drops the time, so a dataInicial of 14:30 still includes records
            // from that day's midnight onward.
            var inicio = dataInicial.Date;
            // The upper bound comes from the ToFinalDia helper applied to dataFinal.
            var fim = dataFinal.ToFinalDia();

            var specInicio = new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.Data >= inicio);
            var specFim = new DirectSpecification<VendaSincronizacaoGalsazaPro>(x => x.Data <= fim);

            // Both bounds are inclusive (>= and <=). If inicio is later than fim, no record
            // satisfies both, so the result is empty.
            return new AndSpecification<VendaSincronizacaoGalsazaPro>(specification, new AndSpecification<VendaSincronizacaoGalsazaPro>(specInicio, specFim));
        }
    }
}
