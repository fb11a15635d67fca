/*
 * Builds query specifications that select Turno records by company, user, active flag, open or
 * closed state, and dates. Static factories create a starting specification. Extension methods
 * take an existing specification and AND it with one more predicate, so callers can chain calls
 * such as PorEmpresa(id).AtivoPorSituacao(s).PorUsuario(u). A turno counts as open or closed
 * depending on whether TurnoFechamento is null. Each step wraps the previous specification in a
 * new AndSpecification and leaves the earlier one unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    public static class TurnoSpecification
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> PorEmpresa(ObjectId empresaReferencia)
        {
            // An empty ObjectId means no company filter: TrueSpecification matches every Turno, so
            // only the filters chained after it take effect. The cast gives both branches of the
            // conditional the same type.
            return empresaReferencia == ObjectId.Empty ? (ISpecification<Turno>)new TrueSpecification<Turno>() :
                new DirectSpecification<Turno>(x => x.EmpresaReferencia.Equals(empresaReferencia));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> AtivoPorSituacaoEPorUsuario(SituacaoTurno situacao, ObjectId usuarioId)
        {
            // Gives the same result as AtivoPorSituacao(situacao).PorUsuario(usuarioId), built in
            // a single call.
            return new AndSpecification<Turno>(AtivoPorSituacao(situacao), new DirectSpecification<Turno>(x => x.UsuarioReferencia == usuarioId));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> AtivoPorSituacao(SituacaoTurno situacao)
        {
            // Aberto requires no closing record and Fechado requires one. Any other value applies
            // only the active-flag test, so open and closed turnos both match.
            switch (situacao)
            {
                case SituacaoTurno.Aberto:
                    return new DirectSpecification<Turno>(x => x.TurnoFechamento == null && x.Ativo);
                case SituacaoTurno.Fechado:
                    return new DirectSpecification<Turno>(x => x.TurnoFechamento != null && x.Ativo);
                default:
                    return new DirectSpecification<Turno>(x => x.Ativo);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> InativoPorSituacao(SituacaoTurno situacao)
        {
            // Works like AtivoPorSituacao with the Ativo test negated, and falls back the same way
            // for other values.
            switch (situacao)
            {
                case SituacaoTurno.Aberto:
                    return new DirectSpecification<Turno>(x => x.TurnoFechamento == null && !x.Ativo);
                case SituacaoTurno.Fechado:
                    return new DirectSpecification<Turno>(x => x.TurnoFechamento != null && !x.Ativo);
                default:
                    return new DirectSpecification<Turno>(x => !x.Ativo);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> AtivoPorSituacao(this ISpecification<Turno> specification, SituacaoTurno situacao)
        {
            // With a single argument, this call resolves to the static one-parameter overload
            // rather than recursing into this extension method.
            var extraSpecification = AtivoPorSituacao(situacao);

            return new AndSpecification<Turno>(specification, extraSpecification);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> PorDataHora(this ISpecification<Turno> specification, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            // The two bounds test different events: opening at or after the start, and closing at
            // or before the end. For example, with a window of 08:00 to 18:00, a turno opened at
            // 09:00 and closed at 17:00 matches, but one closed at 19:00 does not.
            var extraSpecification = new DirectSpecification<Turno>(x => x.TurnoAbertura.DataHora >= dataHoraInicial &&
                                                                        x.TurnoFechamento.DataHora <= dataHoraFinal);
            
            return new AndSpecification<Turno>(specification, extraSpecification);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> PorDataFechamentoAnteriorA(this ISpecification<Turno> specification, DateTime data)
        {
            // The comparison is inclusive, so a turno closed exactly at the given date matches.
            var extraSpecification = new DirectSpecification<Turno>(x => x.TurnoFechamento.DataHora <= data);

            return new AndSpecification<Turno>(specification, extraSpecification);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> PorPeriodoFechamento(this ISpecification<Turno> specification, DateTime dataInicialFechamento, DateTime dataFinalFechamento)
        {
            // Both ends are inclusive, and only the closing time is checked. A turno opened before
            // the period but closed inside it still matches.
            var extraSpecification = new DirectSpecification<Turno>(x => x.TurnoFechamento.DataHora >= dataInicialFechamento &&
                                                                         x.TurnoFechamento.DataHora <= dataFinalFechamento);

            return new AndSpecification<Turno>(specification, extraSpecification);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ISpecification<Turno> PorUsuario(this ISpecification<Turno> specification, ObjectId usuarioReferencia)
        {
            // Adds an exact user match to whatever the incoming specification already requires.
            var extraSpecification = new DirectSpecification<Turno>(x => x.UsuarioReferencia == usuarioReferencia);

            return new AndSpecification<Turno>(specification, extraSpecification);
        }
    }
}
