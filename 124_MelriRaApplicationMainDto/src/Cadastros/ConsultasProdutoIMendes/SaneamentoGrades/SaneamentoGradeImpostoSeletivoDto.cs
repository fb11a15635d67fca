/*
 * Holds a grade's selective tax rate and reduction. The null subclass hides both with new
 * properties that read zero when accessed through the subclass type.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    [KnownType(typeof(SaneamentoGradeImpostoSeletivoDtoNull))]
    public class SaneamentoGradeImpostoSeletivoDto
    {
        public virtual decimal Aliquota { get; set; }

        public virtual decimal Reducao { get; set; }
    }

    public class SaneamentoGradeImpostoSeletivoDtoNull : SaneamentoGradeImpostoSeletivoDto
    {
        public new decimal Aliquota => decimal.Zero;

        public new decimal Reducao => decimal.Zero;
    }
}
