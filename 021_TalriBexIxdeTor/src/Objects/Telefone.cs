/*
 * Immutable contact record: the contact name and the phone, mobile and fax numbers are set only
 * through the constructor and cannot change afterward.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class Telefone
    {
        public Telefone(string contato, string telefone, string celular, string fax)
        {
            Contato = contato;
            NumeroTelefone = telefone;
            NumeroCelular = celular;
            NumeroFax = fax;
        }

        public string Contato { get; }
        public string NumeroTelefone { get; }
        public string NumeroCelular { get; }
        public string NumeroFax { get; }
    }
}
