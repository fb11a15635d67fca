/*
 * Plain transfer object holding a status code, a description and a Cor string, with both strings
 * starting empty.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
    public class SituacaoHospedagemDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string Cor { get; set; } = string.Empty;
    }
}
