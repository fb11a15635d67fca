using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Metas
{
    /// <summary>
    /// KnownType lets a data contract serializer accept a MetaDtoNull wherever a MetaDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(MetaDtoNull))]

    public class MetaDto : EntityDto
    {
        /// <summary>
        /// Every member is virtual so MetaDtoNull can override it with a fixed empty value.
        /// </summary>
        public virtual string Descricao { get; set; } = string.Empty;

        public virtual decimal Janeiro { get; set; }

        public virtual decimal Fevereiro { get; set; }

        public virtual decimal Marco { get; set; }

        public virtual decimal Abril { get; set; }

        public virtual decimal Maio { get; set; }

        public virtual decimal Junho { get; set; }

        public virtual decimal Julho { get; set; }

        public virtual decimal Agosto { get; set; }

        public virtual decimal Setembro { get; set; }

        public virtual decimal Outubro { get; set; }

        public virtual decimal Novembro { get; set; }

        public virtual decimal Dezembro { get; set; }
    }

    /// <summary>
    /// Empty default target: the description is always empty and every month is always zero. The
    /// overrides are get-only, so unlike the base class these members cannot be set, and a
    /// serializer that needs setters will not fill them. Callers can use this instance instead of
    /// null and sum the months safely, getting zero.
    /// </summary>
    public class MetaDtoNull : MetaDto
    {
        //
        // Summary:
        //     Descrição da meta
        public override string Descricao => string.Empty;

        //
        // Summary:
        //     Valor da meta referente ao mês de janeiro
        public override decimal Janeiro => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de fevereiro
        public override decimal Fevereiro => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de março
        public override decimal Marco => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de abril
        public override decimal Abril => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de maio
        public override decimal Maio => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de junho
        public override decimal Junho => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de julho
        public override decimal Julho => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de agosto
        public override decimal Agosto => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de setembro
        public override decimal Setembro => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de outubro
        public override decimal Outubro => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de novembro
        public override decimal Novembro => decimal.Zero;

        //
        // Summary:
        //     Valor da meta referente ao mês de dezembro
        public override decimal Dezembro => decimal.Zero;
    }
}
