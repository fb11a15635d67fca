/*
 * Keeps six phone slots for a person, each starting as a TelefoneNull so readers get an object
 * even when no number was given. Each Setar method replaces its one slot with a new Telefone built
 * from the four strings. PessoaConversao calls these only when the number is not blank, so the
 * slots it never reaches stay as TelefoneNull. Calling a setter again overwrites its slot rather
 * than adding a second phone.
 */
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;

namespace TalriBex.Framework.Models.Cadastros.Pessoas
{
    public class TelefoneConversao
    {
        /// <summary>
        /// Private setters mean the matching Setar method is the only way to change a slot from
        /// outside this class.
        /// </summary>
        public Telefone TelefonePrincipal { get; private set; } = new TelefoneNull();
        public Telefone TelefoneComercial { get; private set; } = new TelefoneNull();
        public Telefone TelefoneFax { get; private set; } = new TelefoneNull();
        public Telefone TelefoneResidencial { get; private set; } = new TelefoneNull();
        public Telefone TelefoneWhatsApp { get; private set; } = new TelefoneNull();
        public Telefone TelefoneCelular { get; private set; } = new TelefoneNull();

        /// <summary>
        /// The arguments are passed on without checks here; in the shown callers, the blank-number
        /// filtering happens in PessoaConversao before this point.
        /// </summary>
        public void SetarTelefonePrincipal(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            TelefonePrincipal = new Telefone(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
        }

        public void SetarTelefoneComercial(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            TelefoneComercial = new Telefone(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
        }

        public void SetarTelefoneFax(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            TelefoneFax = new Telefone(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
        }

        public void SetarTelefoneResidencial(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            TelefoneResidencial = new Telefone(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
        }

        public void SetarTelefoneWhatsApp(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            TelefoneWhatsApp = new Telefone(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
        }

        public void SetarTelefoneCelular(string numeroTelefone, string contatoTelefone, string operadoraTelefone, string ramalTelefone)
        {
            TelefoneCelular = new Telefone(numeroTelefone, contatoTelefone, operadoraTelefone, ramalTelefone);
        }
    }
}
