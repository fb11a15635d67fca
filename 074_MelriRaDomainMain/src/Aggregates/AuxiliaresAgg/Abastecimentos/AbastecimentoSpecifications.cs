/*
 * Builds composable query filters for RegistroAbastecimento records as specification objects. Each
 * extension method takes an existing specification and wraps it in an AndSpecification with a new
 * DirectSpecification predicate, so calls can be chained to narrow a query step by step. Some
 * filters come in pairs: a plain static method returns the bare predicate, and the chaining
 * overload reuses it. Predicates look at three places: flags and dates on the record itself, the
 * nested Abastecimento, or Registro cast to RegistroC2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    /// <summary>
    /// Stateless holder of specification factories; no call order is required, and chained filters
    /// are combined with AND in the order they are applied.
    /// </summary>
    public static class AbastecimentoSpecifications
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorDataHora(this ISpecification<RegistroAbastecimento> specification, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            // ObjectId.GenerateNewId(DateTime) puts the given time, in whole seconds, into the
            // id's leading timestamp bytes. ObjectIds compare by those bytes first, so an Id range
            // stands in for a creation-time range on the record.
            var idInicial = ObjectId.GenerateNewId(dataHoraInicial);

            // Only the final bound is checked, and only after the initial id has been built. A
            // DateTime.MinValue initial bound is accepted and yields the lowest timestamp.
            if (dataHoraFinal == DateTime.MinValue)
            {
                throw new Exception("Data/hora final não preenchida");
            }

            var idFinal = ObjectId.GenerateNewId(dataHoraFinal);

            // Both ends are inclusive. This overload filters on the record's Id, not on
            // Abastecimento.DataHora; the single-value PorDataHora further down uses DataHora
            // instead.
            var dataHora = new DirectSpecification<RegistroAbastecimento>(x => x.Id >= idInicial && x.Id <= idFinal);
            return new AndSpecification<RegistroAbastecimento>(specification, dataHora);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorAbastecimentoDataHora(this ISpecification<RegistroAbastecimento> specification, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            // Inclusive range on the nested Abastecimento.DataHora, compared at full precision
            // with no truncation.
            var dataHora = new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.DataHora >= dataHoraInicial && x.Abastecimento.DataHora <= dataHoraFinal);
            return new AndSpecification<RegistroAbastecimento>(specification, dataHora);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorAbastecimentoDataInclusao(this ISpecification<RegistroAbastecimento> specification, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            // Rebuilding the DateTime from year to minute drops both seconds and milliseconds. For
            // example, 10:15:42.500 becomes 10:15:00, and the same happens to the final bound: a
            // final of 10:30:59 becomes 10:30:00, so an inclusion at 10:30:30 falls outside the
            // range.
            var dataInicialSemSegundos = new DateTime(dataHoraInicial.Year, dataHoraInicial.Month, dataHoraInicial.Day, dataHoraInicial.Hour, dataHoraInicial.Minute, 0);
            var dataFinalSemSegundos = new DateTime(dataHoraFinal.Year, dataHoraFinal.Month, dataHoraFinal.Day, dataHoraFinal.Hour, dataHoraFinal.Minute, 0);

            // Both truncated bounds are inclusive and are compared against the untruncated
            // DataInclusao values.
            var dataHora = new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.DataInclusao >= dataInicialSemSegundos && x.Abastecimento.DataInclusao <= dataFinalSemSegundos);
            return new AndSpecification<RegistroAbastecimento>(specification, dataHora);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorStatus(this ISpecification<RegistroAbastecimento> specification, StatusDoAbastecimento statusDoAbastecimento)
        {
            // The chaining form delegates to the bare predicate overload below, so both forms test
            // the same condition.
            return new AndSpecification<RegistroAbastecimento>(specification, PorStatus(statusDoAbastecimento));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorStatus(StatusDoAbastecimento statusDoAbastecimento)
        {
            // Registro is cast to RegistroC2 to read its status. Both sides are cast to int, so
            // the comparison is on the enum's numeric value.
            return new DirectSpecification<RegistroAbastecimento>(x => (int)((RegistroC2)x.Registro).StatusDoAbastecimento == (int)statusDoAbastecimento);;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorStatusDiferente(this ISpecification<RegistroAbastecimento> specification, StatusDoAbastecimento statusDoAbastecimento)
        {
            // Complement of PorStatus, built the same way: the chaining form wraps the bare
            // predicate below.
            return new AndSpecification<RegistroAbastecimento>(specification, PorStatusDiferente(statusDoAbastecimento));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorStatusDiferente(StatusDoAbastecimento statusDoAbastecimento)
        {
            // Matches every record whose C2 status number differs from the given one.
            return new DirectSpecification<RegistroAbastecimento>(x => (int)((RegistroC2)x.Registro).StatusDoAbastecimento != (int)statusDoAbastecimento);;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorNaoEmFaturamento(this ISpecification<RegistroAbastecimento> specification)
        {
            // Keeps only records whose EmFaturamento flag is false.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => !x.EmFaturamento));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorDataMovimento(this ISpecification<RegistroAbastecimento> specification, DateTime dataInicial, DateTime dataFinal)
        {
            return new AndSpecification<RegistroAbastecimento>(specification, PorDataMovimento(dataInicial, dataFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorDataMovimento(DateTime dataInicial, DateTime dataFinal)
        {
            // Inclusive range with exact DateTime comparison. If dataFinal is midnight of a day,
            // only movements at exactly that midnight on that day are included.
            return new DirectSpecification<RegistroAbastecimento>(x => x.DataMovimento >= dataInicial && x.DataMovimento <= dataFinal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorCoo(this ISpecification<RegistroAbastecimento> specification, int coo)
        {
            // COO is read from the RegistroC2 view of Registro.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => ((RegistroC2)x.Registro).COO == coo));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorNumeroFabricacao(string numeroFabricacao)
        {
            // No chaining overload exists, so callers combine this predicate themselves.
            // String.Equals(string) is an ordinal, case-sensitive comparison.
            return new DirectSpecification<RegistroAbastecimento>(x => ((RegistroC2)x.Registro).NumeroDeFabricacaoDoEcf.Equals(numeroFabricacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> NaoVerificadoReducaoZ(this ISpecification<RegistroAbastecimento> specification)
        {
            // Together with VerificadoReducaoZ below, these two filters split records by the same
            // flag into disjoint sets.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => !x.VerificadoReducaoZ));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> VerificadoReducaoZ(this ISpecification<RegistroAbastecimento> specification)
        {
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.VerificadoReducaoZ));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorNumeroBico(this ISpecification<RegistroAbastecimento> specification, int numeroBico)
        {
            // Uses the nozzle number stored in the C2 register, which can differ from the
            // software-side number used by PorNumeroBicoSoftware.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => ((RegistroC2)x.Registro).NumeroDoBico == numeroBico));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorNumeroBicoSoftware(this ISpecification<RegistroAbastecimento> specification, int numeroBico)
        {
            // Uses Abastecimento.NumeroDoBicoNoSoftware rather than the C2 register field.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.NumeroDoBicoNoSoftware == numeroBico));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorIdBico(this ISpecification<RegistroAbastecimento> specification, string idBico)
        {
            // Exact string equality on the nested nozzle id.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.IdBico == idBico));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorIdAbastecimento(this ISpecification<RegistroAbastecimento> specification, string idAbastecimento)
        {
            // Builds the same predicate as the single-id PorAbastecimento overload further down.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.Id == idAbastecimento));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorEncerranteFinal(this ISpecification<RegistroAbastecimento> specification, decimal encerranteFinal)
        {
            // Decimal equality is exact, so 12.5 and 12.50 match, but any rounding difference does
            // not.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.EncerranteFinal == encerranteFinal));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorLitros(this ISpecification<RegistroAbastecimento> specification, decimal litros)
        {
            // Exact decimal match on dispensed litres, so a rounded value will not match an
            // unrounded one.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.Litros == litros));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorDataHora(this ISpecification<RegistroAbastecimento> specification, DateTime dataHora)
        {
            // Single-value overload: it requires an exact match on Abastecimento.DataHora, whereas
            // the range overload of the same name filters by Id timestamp.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.DataHora == dataHora));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> NaoVerificadoRemanescente(this ISpecification<RegistroAbastecimento> specification)
        {
            // Keeps records whose VerificadoRemanescente flag is still false.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => !x.VerificadoRemanescente));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorCodigoFrentista(this ISpecification<RegistroAbastecimento> specification, string codigoFrentista)
        {
            // Compares the attendant code with the string stored in Abastecimento.Frentista.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.Frentista == codigoFrentista));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorAbastecimento(this ISpecification<RegistroAbastecimento> specification, string idAbastecimento)
        {
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.Abastecimento.Id == idAbastecimento));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorAbastecimento(this ISpecification<RegistroAbastecimento> specification, IEnumerable<string> idsAbastecimento)
        {
            // Wraps the bare multi-id predicate so it can be chained.
            return new AndSpecification<RegistroAbastecimento>(specification, PorIdsAbastecimento(idsAbastecimento));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorIdsAbastecimento(IEnumerable<string> idsAbastecimento)
        {
            // The lambda captures the sequence itself, so it is enumerated when the predicate
            // runs, not here. An empty sequence matches no records.
            return new DirectSpecification<RegistroAbastecimento>(x => idsAbastecimento.Contains(x.Abastecimento.Id));;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorEmpresa(this ISpecification<RegistroAbastecimento> specification, ObjectId empresaReferencia)
        {
            // ObjectId.Equals compares the full id value, restricting results to one company
            // reference.
            return new AndSpecification<RegistroAbastecimento>(specification, new DirectSpecification<RegistroAbastecimento>(x => x.EmpresaReferencia.Equals(empresaReferencia)));
        }

        /// <summary>
        /// No chaining overload; it returns a standalone predicate over the status history.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<RegistroAbastecimento> PorAfericaoUsuario(UsuarioBase usuario, DateTime dataInicial, DateTime dataFinal)
        {
            // A record matches if any history entry has status VendidoNaoEmitido, is dated within
            // the inclusive range, and has a NomeUsuario equal to either the user's
            // AcessoAlternativo or Nome. When HelperObject.IsNull reports the user as null, both
            // candidate names become null, and String.Equals(null) is false for any non-null
            // NomeUsuario.
            return new DirectSpecification<RegistroAbastecimento>(x => x.HistoricosStatusAbastecimento.Any(a => (int)a.StatusDoAbastecimento == (int)StatusDoAbastecimento.VendidoNaoEmitido && (a.NomeUsuario.Equals(HelperObject.IsNull(usuario) ? null : usuario.AcessoAlternativo) || a.NomeUsuario.Equals(HelperObject.IsNull(usuario) ? null : usuario.Nome)) && a.DataHora >= dataInicial && a.DataHora <= dataFinal));
        }
    }
}
