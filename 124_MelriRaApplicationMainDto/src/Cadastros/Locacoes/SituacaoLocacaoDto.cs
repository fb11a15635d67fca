/*
 * Status of a rental, made of a numeric code, a description and a colour string. Its defaults are
 * 0 and empty strings, and LocacaoDto uses this blank form as its unset status.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Locacoes
{
    public class SituacaoLocacaoDto
    {
        public virtual int Codigo { get; set; }
        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
        private string cor = string.Empty;
        public virtual string Cor
        {
            get { return cor; }
            set { cor = value; }
        }
    }
}
