/*
 * Static helpers that build query specifications over Senha, each wrapping a lambda in
 * DirectSpecification. The extension overload of PorNumeroPainel ANDs a panel filter onto an
 * existing specification, so filters can be chained.
 */
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Senhas
{
    public static class SenhaSpecification
    {
        public static ISpecification<Senha> PorSituacaoSenhaAnunciada()
        {
            ISpecification<Senha> spec = new DirectSpecification<Senha>(x => x.Situacao is Infrastructure.Crosscutting.Model.Senhas.Anunciada);
            return spec;
        }

        /// <summary>
        /// For example, PorSituacaoSenhaAnunciada().PorNumeroPainel(3) matches only Anunciada
        /// entries on panel 3.
        /// </summary>
        public static ISpecification<Senha> PorNumeroPainel(this ISpecification<Senha> specification, int numeroPainel)
        {
            var spec = new AndSpecification<Senha>(specification, PorNumeroPainel(numeroPainel));

            return spec;
        }

        public static ISpecification<Senha> PorNumeroPainel(int numeroPainel)
        {
            ISpecification<Senha> spec = new DirectSpecification<Senha>(x => x.NumeroPainel.Equals(numeroPainel));
            return spec;
        }

        public static ISpecification<Senha> PorValor(string valor)
        {
            // string.Equals makes an exact, case-sensitive comparison.
            ISpecification<Senha> spec = new DirectSpecification<Senha>(x => x.Valor.Equals(valor));
            return spec;
        }

        public static ISpecification<Senha> PorSituacaoDiferente<T>()
            where T : Infrastructure.Crosscutting.Model.Senhas.SituacaoSenha
        {
            // The is test also excludes situations whose type derives from T.
            ISpecification<Senha> spec = new DirectSpecification<Senha>(x => !(x.Situacao is T));
            return spec;
        }
    }
}
