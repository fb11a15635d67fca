/*
 * Builds composable filter specifications over TurnoLancamento records. A chain starts from
 * PorUsuario or the parameterless PorTipoSangriaOuSuprimento, each of which returns a standalone
 * DirectSpecification. Every extension method wraps the incoming specification in an
 * AndSpecification with one extra predicate, so each added step can only narrow the matched set.
 * Because each step is a conjunction, the order of chaining does not change which records match.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    public static class TurnoLancamentoSpecification
    {
        /// <summary>
        /// This is not an extension method, so it starts a chain. It uses equality on the ObjectId,
        /// so only records whose UsuarioReferencia is exactly this id match.
        /// </summary>
        public static ISpecification<TurnoLancamento> PorUsuario(ObjectId usuarioId)
        {
            return new DirectSpecification<TurnoLancamento>(x => x.UsuarioReferencia == usuarioId);
        }

        /// <summary>
        /// Both bounds are inclusive: with dataInicial 08:00 and dataFinal 18:00, records stamped
        /// exactly 08:00 or 18:00 both match. A dataInicial later than dataFinal matches nothing.
        /// </summary>
        public static ISpecification<TurnoLancamento> PorDataInicialDataFinal(this ISpecification<TurnoLancamento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<TurnoLancamento>(specification, new DirectSpecification<TurnoLancamento>(x => x.DataHora >= dataInicial && x.DataHora <= dataFinal));
        }

        public static ISpecification<TurnoLancamento> PorOrigem(this ISpecification<TurnoLancamento> specification, OrigemLancamentoTurno origem)
        {
            return new AndSpecification<TurnoLancamento>(specification, new DirectSpecification<TurnoLancamento>(x => x.OrigemLancamento == origem));
        }

        public static ISpecification<TurnoLancamento> PorAtivo(this ISpecification<TurnoLancamento> specification)
        {
            return new AndSpecification<TurnoLancamento>(specification, new DirectSpecification<TurnoLancamento>(x => x.Ativo));
        }

        /// <summary>
        /// This applies the same predicate as the parameterless overload below, but ANDs it onto an
        /// existing chain. Because the test uses `is`, subclasses of TurnoSangria or
        /// TurnoSuprimento also match.
        /// </summary>
        public static ISpecification<TurnoLancamento> PorTipoSangriaOuSuprimento(this ISpecification<TurnoLancamento> specification)
        {
            return new AndSpecification<TurnoLancamento>(specification, new DirectSpecification<TurnoLancamento>(x => 
                                                                                   x is TurnoSangria || 
                                                                                   x is TurnoSuprimento));
        }

        public static ISpecification<TurnoLancamento> PorTipoSangriaOuSuprimento()
        {
            return new DirectSpecification<TurnoLancamento>(x => x is TurnoSangria || x is TurnoSuprimento);
        }

        public static ISpecification<TurnoLancamento> PorTipoNotaFiscalConsumidorEletronica(this ISpecification<TurnoLancamento> specification)
        {
            // The type test runs before the cast, so records of other types never reach it. The
            // match compares the integer value of TipoMovimentacao with 11, so renumbering that
            // enum changes which records match.
            return new AndSpecification<TurnoLancamento>(specification, new DirectSpecification<TurnoLancamento>(x =>
                                                                                   x is TurnoMovimentacao &&
                                                                                   (int)((TurnoMovimentacao)x).TipoMovimentacao == 11));
        }

        public static ISpecification<TurnoLancamento> PorOrigemReferencia(this ISpecification<TurnoLancamento> specification, ObjectId origemReferencia)
        {
            return new AndSpecification<TurnoLancamento>(specification, new DirectSpecification<TurnoLancamento>(x => x.OrigemReferencia == origemReferencia));
        }

        /// <summary>
        /// The comparison is strict, unlike PorDataInicialDataFinal, so a record stamped exactly at
        /// dataTurno is excluded.
        /// </summary>
        public static ISpecification<TurnoLancamento> PorDataAnteriorA(this ISpecification<TurnoLancamento> specification, DateTime dataTurno)
        {
            var anteriorSpec = new DirectSpecification<TurnoLancamento>(x => x.DataHora < dataTurno);

            return new AndSpecification<TurnoLancamento>(specification, anteriorSpec);
        }
    }
}
