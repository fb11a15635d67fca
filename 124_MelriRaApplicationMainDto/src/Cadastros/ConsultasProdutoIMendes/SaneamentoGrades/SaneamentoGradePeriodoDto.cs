/*
 * Describes one validity period of a tax grid: an annex label, start and end dates, the ICMS rate
 * used, and CBS, IBS and selective-tax sub-objects. A null-object subclass stands in for a missing
 * period with empty, minimum or zero values.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    /// <summary>
    /// Lets a data-contract serializer accept the null variant where this base type is declared.
    /// </summary>
    [KnownType(typeof(SaneamentoGradePeriodoDtoNull))]
    public class SaneamentoGradePeriodoDto
    {
        public virtual String Anexo { get; set; } = string.Empty;
        public virtual DateTime DataVigenciaInicial { get; set; } = DateTime.MinValue;
        public virtual DateTime DataVigenciaFinal { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Rebuilt on each read from both dates; with unset dates both sides format
        /// DateTime.MinValue.
        /// </summary>
        public virtual String PeriodoToText { get => String.Format("{0} - {1}", HelperDate.FormatarData(DataVigenciaInicial, FormatoData.DataCompletaSemTempo), HelperDate.FormatarData(DataVigenciaFinal, FormatoData.DataCompletaSemTempo)); }
        public virtual Decimal PercentualIcmsUtilizado { get; set; }
        public virtual SaneamentoGradeCbsDto Cbs { get; set; } = new SaneamentoGradeCbsDto();
        public virtual SaneamentoGradeIbsDto Ibs { get; set; } = new SaneamentoGradeIbsDto();
        public virtual SaneamentoGradeImpostoSeletivoDto ImpostoSeletivo { get; set; } = new SaneamentoGradeImpostoSeletivoDto();
    }

    /// <summary>
    /// Getters ignore assigned values: inherited setters still store them, but reads return the
    /// fixed defaults.
    /// </summary>
    public class SaneamentoGradePeriodoDtoNull : SaneamentoGradePeriodoDto
    {
        public override String Anexo => String.Empty;
        public override DateTime DataVigenciaInicial => DateTime.MinValue;
        public override DateTime DataVigenciaFinal => DateTime.MinValue;
        public override String PeriodoToText => String.Empty;
        public override Decimal PercentualIcmsUtilizado => Decimal.Zero;
        /// <summary>
        /// Each read creates a new null sub-object, so two reads return different instances.
        /// </summary>
        public override SaneamentoGradeCbsDto Cbs => new SaneamentoGradeCbsDtoNull();
        public override SaneamentoGradeIbsDto Ibs => new SaneamentoGradeIbsDtoNull();
        public override SaneamentoGradeImpostoSeletivoDto ImpostoSeletivo => new SaneamentoGradeImpostoSeletivoDtoNull();
    }
}
