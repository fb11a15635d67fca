/*
 * Holds a profession's id, active flag and description, all set together by SetarProfissao, which
 * runs the description through ToStringEmpty before storing it.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class ProfissaoConversao
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }

        public void SetarProfissao(int id, bool ativo, string descricao)
        {
            Id = id;
            Ativo = ativo;

            Descricao = descricao.ToStringEmpty();
        }
    }
}
