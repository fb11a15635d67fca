/*
 * Email address whose text can later be overwritten with another Email's address.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico
{
    public class Email : EnderecoEletronico
    {
        public Email(string endereco, string contato)
            : base(endereco, contato)
        { }

        public virtual void AtualizarEmailPrincipal(Email emailPrincipal)
        {
            // Only Endereco is copied, and Contato stays as it was.
            Endereco = emailPrincipal.Endereco;
        }

        public Email() { }
    }
}
