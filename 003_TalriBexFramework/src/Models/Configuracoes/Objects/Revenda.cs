/*
 * Holds reseller contact data: company name, contact, email, and whether it receives support
 * emails. Each value starts unset and changes only through its own setter, which stores the
 * argument as given without checks.
 */
namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    public class Revenda
    {
        public string RazaoSocial { get; private set; }
        public string Contato { get; private set; }
        public string Email { get; private set; }
        public bool ReceberEmailDeSuporte { get; private set; }

        public void SetarRazaoSocial(string razaoSocial)
        {
            RazaoSocial = razaoSocial;
        }

        public void SetarContato(string contato)
        {
            Contato = contato;
        }

        public void SetarEmail(string email)
        {
            Email = email;
        }

        public void SetarReceberEmailDeSuporte(bool receberEmailDeSuporte)
        {
            ReceberEmailDeSuporte = receberEmailDeSuporte;
        }
    }
}
