/*
 * Groups the tax rules that apply under one CFOP code, kept as text; the list starts empty rather
 * than null.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeCfopDto
    {
        public String Cfop { get; set; } = string.Empty;
        public virtual IList<SaneamentoGradeCaracteristicaTributariaDto> CaracteristicasTributarias { get; set; } = new List<SaneamentoGradeCaracteristicaTributariaDto>();
    }
}
