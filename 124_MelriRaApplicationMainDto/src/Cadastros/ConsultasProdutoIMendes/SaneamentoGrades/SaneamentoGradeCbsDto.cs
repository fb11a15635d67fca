/*
 * Carries a product grade's CBS data: CST and classification codes with their descriptions, rate,
 * reductions and legal basis, plus display texts that join each code to its description.
 * SaneamentoGradeCbsDtoNull is a null object whose overrides return empty strings and zero.
 * KnownType lets a data-contract serializer accept that subtype wherever the base type is
 * declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    [KnownType(typeof(SaneamentoGradeCbsDtoNull))]
    public class SaneamentoGradeCbsDto
    {
        public virtual string CST { get; set; } = string.Empty;

        public virtual string CSTDescricao { get; set; } = string.Empty;

        public virtual string ClassificacaoTributaria { get; set; } = string.Empty;

        public virtual string ClassificacaoTributariaDescricao { get; set; } = string.Empty;

        public virtual decimal Aliquota { get; set; }

        public virtual decimal Reducao { get; set; }

        public virtual decimal ReducaoBaseCalculo { get; set; }

        public virtual string AmparoLegal { get; set; } = string.Empty;

        /// <summary>
        /// With CST and its description both empty, this still returns " - ", which is why the null
        /// subclass overrides it to return an empty string.
        /// </summary>
        public virtual string CstToText => $"{CST} - {CSTDescricao}";

        public virtual string ClassificacaoTributariaToText => $"{ClassificacaoTributaria} - {ClassificacaoTributariaDescricao}";
    }

    public class SaneamentoGradeCbsDtoNull : SaneamentoGradeCbsDto
    {
        /// <summary>
        /// These overrides replace only the getters. Values assigned through the inherited setters
        /// are stored but never returned.
        /// </summary>
        public override string CST => string.Empty;

        public override string CSTDescricao => string.Empty;

        public override string ClassificacaoTributaria => string.Empty;

        public override string ClassificacaoTributariaDescricao => string.Empty;

        public override decimal Aliquota => decimal.Zero;

        public override decimal Reducao => decimal.Zero;

        public override decimal ReducaoBaseCalculo => decimal.Zero;

        public override string AmparoLegal => string.Empty;

        public override string CstToText => string.Empty;

        public override string ClassificacaoTributariaToText => string.Empty;
    }
}
