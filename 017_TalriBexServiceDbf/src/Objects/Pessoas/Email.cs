/*
 * Holds the e-mail of a Pessoa, copied once at construction.
 */
namespace TalriBex.ServiceDbf.Objects.Pessoas
{
    public class Email
    {
        public Email(Pessoa pessoa)
        {
            Endereco = pessoa.Email;
        }

        public string Endereco { get; }
    }
}
