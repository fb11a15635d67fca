/*
 * Holds an email template's id, description, subject and body. All four start unset, and
 * SetarEmailModelo assigns them together in one call, which is the only way to change them from
 * outside.
 */
namespace TalriBex.Framework.Models.Configuracoes
{
    public class EmailModeloConversao
    {
        public void SetarEmailModelo(int id, string descricao, string assunto, string corpo)
        {
            Id = id;
            Descricao = descricao;
            Assunto = assunto;
            Corpo = corpo;
        }

        public int Id { get; private set; }
        public string Descricao { get; private set; }
        public string Assunto { get; private set; }
        public string Corpo { get; private set; }
    }
}
