/*
 * Extension that narrows an existing Promocao specification by combining it, through
 * AndSpecification, with a test on the promotion version.
 */
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Domain.Core;
using System.Runtime.CompilerServices;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes
{
    public static class PromocaoSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Promocao> VersaoMaiorQue(this ISpecification<Promocao> specification, TimeSpan versao)
        {
            // Uses >=, so a promotion whose Versao equals the argument also matches.
            return new AndSpecification<Promocao>(specification, new DirectSpecification<Promocao>(promocao => promocao.Versao >= versao));
        }
    }
}
