/*
 * Builds composable filters over Agendamento records as specification objects. Static factories
 * such as PorEmpresa or PorSerie start a filter from a single condition. Extension methods on
 * ISpecification take an existing filter and wrap it in an AndSpecification with one more
 * condition, so callers can chain them fluently. The And and Or helpers do all of this combining.
 * No state is shared: each call builds and returns a new specification, and the ObjectId and
 * DateTime arguments are captured inside the expression.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos
{
	/// <summary>
	/// Specifications usados para queries no mongodb
	/// </summary>
	public static class AgendamentoSpecification
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorEmpresa(ObjectId empresaReferencia)
		{
			// The ObjectId is captured by value in the expression, so later changes to the
			// caller's variable do not affect the filter.
			return new DirectSpecification<Agendamento>(x => x.EmpresaReferencia.Equals(empresaReferencia));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorUsuario(ObjectId usuarioReferencia)
		{
			return new DirectSpecification<Agendamento>(x => x.UsuarioReferencia.Equals(usuarioReferencia));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorPessoa(ObjectId pessoaReferencia)
		{
			return new DirectSpecification<Agendamento>(x => x.PessoaReferencia.Equals(pessoaReferencia));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ISpecification<Agendamento> PorPessoa(string pessoaReferencia)
		{
			ISpecification<Agendamento> filter;
			// Only the exact empty string selects the match-all TrueSpecification. Any other
			// string goes to the parse branch. ObjectId.Parse sits inside the lambda, so a
			// malformed id fails only when the expression is evaluated, not when this method
			// returns.
			if (pessoaReferencia != string.Empty)
				filter = new DirectSpecification<Agendamento>(s => s.PessoaReferencia.Equals(ObjectId.Parse(pessoaReferencia)));
			else
				filter = new TrueSpecification<Agendamento>();
			return filter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ISpecification<Agendamento> PorAnimal(string animalReferencia)
		{
			ISpecification<Agendamento> filter;
			if (animalReferencia != string.Empty)
				filter = new DirectSpecification<Agendamento>(s => s.AnimalReferencia.Equals(ObjectId.Parse(animalReferencia)));
			else
				filter = new TrueSpecification<Agendamento>();
			return filter;
		}

		/// <summary>
		/// Every chaining helper below goes through this method, so the incoming filter always
		/// becomes the left operand of the AndSpecification.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> And(this ISpecification<Agendamento> specification, ISpecification<Agendamento> specification2)
		{
			return new AndSpecification<Agendamento>(specification, specification2);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> Or(this ISpecification<Agendamento> specification, ISpecification<Agendamento> specification2)
		{
			return new OrSpecification<Agendamento>(specification, specification2);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorDataHoraInicial(DateTime data)
		{
			// Whole-day window: the lower bound is midnight of data's day, whatever its time of
			// day, and the upper bound is whatever ToFinalDia returns. Both bounds are inclusive.
			// For example, data at 14:30 still matches an appointment starting at 08:00 that same
			// day.
			return new DirectSpecification<Agendamento>(x => x.DataHoraInicial >= data.Date && x.DataHoraInicial <= data.ToFinalDia());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorNotificar()
		{
			return new DirectSpecification<Agendamento>(x => x.Notificar);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorDataHoraNotificacao(this ISpecification<Agendamento> specification, DateTime dataHora)
		{
			// Uses exact DateTime equality on either field, including sub-second ticks. Only
			// appointments whose stored notification or start time has the same precision as
			// dataHora can match.
			return specification.And(new DirectSpecification<Agendamento>(x => x.DataHoraNotificar == dataHora || x.DataHoraInicial == dataHora));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorDataHoraFinal(DateTime data)
		{
			return new DirectSpecification<Agendamento>(x => x.DataHoraFinal >= data.Date && x.DataHoraFinal <= data.ToFinalDia());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorDataHoraInicial(this ISpecification<Agendamento> specification, DateTime dataInicial, DateTime dataInicialFinal)
		{
			// Unlike the single-argument overload, this compares full timestamps, so the caller's
			// time of day matters on both inclusive ends.
			return specification.And(new DirectSpecification<Agendamento>(x => x.DataHoraInicial >= dataInicial && x.DataHoraInicial <= dataInicialFinal));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorSobreposicao(this ISpecification<Agendamento> specification, DateTime dataInicial, DateTime dataFinal)
		{
			// Overlap test with strict inequalities, after removing the seconds component from
			// both bounds. Milliseconds and ticks are not removed. Example: an existing
			// appointment runs 09:00–10:00 and the requested slot is 10:00:30–11:00. The start
			// truncates to 10:00:00, and 10:00:00 < 10:00 is false, so there is no overlap and
			// back-to-back slots pass.
			return specification.And(new DirectSpecification<Agendamento>(x => dataInicial.AddSeconds(-dataInicial.Second) < x.DataHoraFinal && dataFinal.AddSeconds(-dataFinal.Second) > x.DataHoraInicial));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorDataHoraInicialMaiorQue(this ISpecification<Agendamento> specification, DateTime data)
		{
			// Inclusive lower bound at midnight of data's day, so the time part of data is
			// ignored.
			return specification.And(new DirectSpecification<Agendamento>(x => x.DataHoraInicial >= data.Date));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorDataHoraInicialMenorOuIgual(this ISpecification<Agendamento> specification, DateTime data)
		{
			// Inclusive upper bound taken from ToFinalDia, matching the upper end used by the
			// day-window factories.
			return specification.And(new DirectSpecification<Agendamento>(x => x.DataHoraInicial <= data.ToFinalDia()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorDataHoraFinalMenorQue(this ISpecification<Agendamento> specification, DateTime data)
		{
			// Bounds DataHoraFinal rather than DataHoraInicial, with the same ToFinalDia upper
			// limit.
			return specification.And(new DirectSpecification<Agendamento>(x => x.DataHoraFinal <= data.ToFinalDia()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorNaoCancelado(this ISpecification<Agendamento> specification)
		{
			// Chained form of the standalone PorNaoCancelado below; both express the same
			// condition.
			return specification.And(new DirectSpecification<Agendamento>(x => x.Cancelado == false));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorNaoCancelado()
		{
			return new DirectSpecification<Agendamento>(x => x.Cancelado == false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorMotivo(this ISpecification<Agendamento> specification, int motivo)
		{
			// The int motivo is compared against the Label property through Equals.
			return specification.And(new DirectSpecification<Agendamento>(x => x.Label.Equals(motivo)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorStatus(this ISpecification<Agendamento> specification, int status)
		{
			return specification.And(new DirectSpecification<Agendamento>(x => x.Status.Equals(status)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorPessoa(this ISpecification<Agendamento> specification, ObjectId pessoaReferencia)
		{
			// When IsDefaultOrEmpty reports the id as unset, the filter's meaning stays the same.
			// It is still wrapped with a TrueSpecification because the return type is the concrete
			// Specification, not the incoming ISpecification.
			if (pessoaReferencia.IsDefaultOrEmpty() == false)
				return specification
					.And(new DirectSpecification<Agendamento>(x => x.PessoaReferencia.Equals(pessoaReferencia)));

			return specification
					.And(new TrueSpecification<Agendamento>());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorAnimal(this ISpecification<Agendamento> specification, ObjectId animalReferencia)
		{
			// Same unset-id handling as the chained PorPessoa: an unset animal id adds a match-all
			// condition.
			if (animalReferencia.IsDefaultOrEmpty() == false)
				return specification
					.And(new DirectSpecification<Agendamento>(x => x.AnimalReferencia.Equals(animalReferencia)));

			return specification
					.And(new TrueSpecification<Agendamento>());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorSerie(ObjectId serieReferencia)
		{
			return new DirectSpecification<Agendamento>(x => x.SerieReferencia.Equals(serieReferencia));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorSerie(this ISpecification<Agendamento> specification, ObjectId serieReferencia)
		{
			// Chained counterpart of PorSerie(ObjectId); unlike PorPessoa, it has no special case
			// for an unset id.
			return specification.And(new DirectSpecification<Agendamento>(x => x.SerieReferencia.Equals(serieReferencia)));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Specification<Agendamento> PorDataHoraInicialAPartirDe(this ISpecification<Agendamento> specification, DateTime dataHora)
		{
			// Exact-timestamp lower bound, unlike PorDataHoraInicialMaiorQue, which rounds down to
			// midnight.
			return specification
				.And(new DirectSpecification<Agendamento>(x => x.DataHoraInicial >= dataHora));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ISpecification<Agendamento> PorMovimentacaoReferencia(ObjectId movimentacaoReferencia)
		{
			// Returns the interface type, so the result can be passed to the chaining extensions
			// here.
			return new DirectSpecification<Agendamento>(x => x.MovimentacaoReferencia.Equals(movimentacaoReferencia));
		}
	}
}
