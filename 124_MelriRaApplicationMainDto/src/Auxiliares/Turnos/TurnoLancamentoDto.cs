/*
 * Describes one posted amount with its origin, time, Especie, value, note and origin reference.
 * TurnoLancamentoDtoNull overrides each of these getters with neutral values. KnownType lets
 * DataContractSerializer carry that subtype where the base type is declared.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Turnos
{
    [KnownType(typeof(TurnoLancamentoDtoNull))]
    public class TurnoLancamentoDto : EntityDto
    {
        /// <summary>
        /// Unlike Especie, this defaults to a plain OrigemLancamentoTurnoDto rather than its Null
        /// subtype.
        /// </summary>
        public virtual OrigemLancamentoTurnoDto OrigemLancamento { get; set; } = new OrigemLancamentoTurnoDto();
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual EspecieRecebimentoDto Especie { get; set; } = new EspecieRecebimentoDtoNull();
        public virtual decimal Valor { get; set; }
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual string OrigemReferencia { get; set; } = string.Empty;

    }
    public class TurnoLancamentoDtoNull : TurnoLancamentoDto
    {
        /// <summary>
        /// Each read creates a new Null object, so two reads never return the same instance, and
        /// values assigned through the base setter are never seen on read.
        /// </summary>
        public override OrigemLancamentoTurnoDto OrigemLancamento => new OrigemLancamentoTurnoDtoNull();
        public override DateTime DataHora => DateTime.MinValue;
        public override EspecieRecebimentoDto Especie => new EspecieRecebimentoDtoNull();
        public override decimal Valor => decimal.Zero;
        public override string Observacao => string.Empty;
        public override string OrigemReferencia => string.Empty;

    }
}
