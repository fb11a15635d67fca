/*
 * Null-object selective-tax data whose rate and reduction read as zero whatever was assigned.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeImpostoSeletivoDtoNull : SaneamentoGradeImpostoSeletivoDto
    {
        public override Decimal Aliquota => Decimal.Zero;
        public override Decimal Reducao => Decimal.Zero;
    }
}
