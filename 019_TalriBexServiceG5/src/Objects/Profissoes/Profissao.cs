/*
 * Profession record with a description; the constructor marks each new instance active, so Ativo
 * starts true rather than false.
 */
using TalriBex.ServiceG5.Objects.Profissoes;

namespace TalriBex.ServiceG5.Objects.Profissoes
{
    public class Profissao
    {
        public Profissao()
        {
            this.Ativo = true;
        }

        public int Id { get; set; }

        public bool Ativo { get; set; }

        public string Descricao { get; set; }
    }
}
