/*
 * Holds the list of period entries for a grade. Periodos starts as an empty list rather than null.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeDadosRtDto
    {
        public virtual IList<SaneamentoGradePeriodoDto> Periodos { get; set; } = new List<SaneamentoGradePeriodoDto>();
    }
}
