/*
 * Pairs a state code with its CFOP data and a message, each with a non-null default.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades
{
    public class SaneamentoGradeUfDto
    {
        public string Uf { get; set; } = string.Empty;
        public SaneamentoGradeCfopDto Cfop { get; set; } = new SaneamentoGradeCfopDto();
        public string Mensagem { get; set; } = string.Empty;
    }
}
