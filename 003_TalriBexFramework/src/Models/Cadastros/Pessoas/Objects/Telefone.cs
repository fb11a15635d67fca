/*
 * Phone contact with a number, contact name, carrier and extension, each passed through
 * ToStringEmpty.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Telefone
    {
        public string Numero { get; }
        public string Ramal { get; }
        public string Contato { get; }
        public string Operadora { get; }

        /// <summary>
        /// The parameter order (numero, contato, operadora, ramal) differs from the property order,
        /// so positional callers must put the extension last.
        /// </summary>
        public Telefone(string numero, string contato, string operadora,  string ramal)
        {
            Numero = numero.ToStringEmpty();
            Contato = contato.ToStringEmpty();
            Operadora = operadora.ToStringEmpty();
            Ramal = ramal.ToStringEmpty();
        }
    }

    public class TelefoneNull : Telefone
    {
        public TelefoneNull()
            : base(string.Empty, string.Empty, string.Empty, string.Empty)
        {

        }
    }
}
