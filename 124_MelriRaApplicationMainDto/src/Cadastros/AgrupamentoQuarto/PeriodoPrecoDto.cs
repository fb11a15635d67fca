/*
 * Models pricing periods for a room grouping. Each PeriodoPrecoQuartoDto holds a grouping
 * reference, a description, a minimum stay, a validity window and a list of
 * PrecoPorQuantidadeHospedeDto. Each of those gives the period price for one guest count. Both
 * types have null variants that read zero, empty or DateTime.MinValue, and both are registered
 * with KnownType for data-contract serialization.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using NullGuard;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto
{
    [KnownType(typeof(PrecoPorQuantidadeHospedeDtoNull))]
    public class PrecoPorQuantidadeHospedeDto : EntityDto
    {
        public virtual int QuantidadeHospede { get; set; }
        public virtual decimal PrecoPeriodo { get; set; }
    }

    [KnownType(typeof(PeriodoPrecoQuartoDtoNull))]
    public class PeriodoPrecoQuartoDto : EntityDto
    {
        public virtual string AgrupamentoReferencia { get; set; } = string.Empty;

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual int EstadiaMinima { get; set; }

        /// <summary>
        /// There is no initializer, so these start at default(DateTime), which equals
        /// DateTime.MinValue, the same value the null variant returns.
        /// </summary>
        public virtual DateTime DataHoraVigenciaInicial { get; set; }

        public virtual DateTime DataHoraVigenciaFinal { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so a fresh instance can be enumerated without
        /// a null check.
        /// </summary>
        public virtual IEnumerable<PrecoPorQuantidadeHospedeDto> PrecoPorQuantidadeHospede { get; set; } = new List<PrecoPorQuantidadeHospedeDto>();

        /// <summary>
        /// These two are not virtual, so PeriodoPrecoQuartoDtoNull cannot override them. On the
        /// null variant they stay settable and keep whatever was assigned.
        /// </summary>
        public string HoraVigenciaInicialToText { get; set; } = string.Empty;
        public string HoraVigenciaFinalToText { get; set; } = string.Empty;
    }

    public class PrecoPorQuantidadeHospedeDtoNull : PrecoPorQuantidadeHospedeDto
    {
        #region Overrides of PrecoPorQuantidadeHospedeDto

        /// <summary>
        /// Getter-only overrides. A write still reaches the base setter, but reads stay at zero.
        /// </summary>
        public override int QuantidadeHospede => 0;

        public override decimal PrecoPeriodo => 0m;

        #endregion

        #region Overrides of EntityDto

        public override string Id => string.Empty;

        public override bool Ativo => false;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        #endregion
    }

    public class PeriodoPrecoQuartoDtoNull : PeriodoPrecoQuartoDto
    {
        #region Overrides of PeriodoPrecoQuartoDto

        public override string AgrupamentoReferencia => string.Empty;

        public override string Descricao => string.Empty;

        public override int EstadiaMinima => 0;

        public override DateTime DataHoraVigenciaInicial => DateTime.MinValue;

        public override DateTime DataHoraVigenciaFinal => DateTime.MinValue;

        /// <summary>
        /// Returns a new empty list on each read. Because IEnumerable is covariant, a list of the
        /// Null subtype fits the declared element type.
        /// </summary>
        public override IEnumerable<PrecoPorQuantidadeHospedeDto> PrecoPorQuantidadeHospede => new List<PrecoPorQuantidadeHospedeDtoNull>();

        #endregion

        #region Overrides of EntityDto

        public override string Id => string.Empty;

        public override bool Ativo => false;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        #endregion
    }
}
