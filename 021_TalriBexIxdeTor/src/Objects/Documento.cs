/*
 * Sorts one raw tax number into Cpf or Cnpj by validating it with punctuation stripped, yet stores
 * the unstripped text; a number failing both checks leaves both null, and Ie is copied as given.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.IxdeTor.Objects
{
    public class Documento
    {
        public Documento(string cgc, string ie)
        {
            if (Cpf.IsNullOrEmpty())
                Cpf = cgc.RetirarCaracterEspecial().ValidarCpf() ? cgc : null;

            if (Cnpj.IsNullOrEmpty())
                Cnpj = cgc.RetirarCaracterEspecial().ValidarCnpj() ? cgc : null;

            if (Ie.IsNullOrEmpty())
                Ie = ie;
        }

        public string Cpf { get; }
        public string Cnpj { get; }
        public string Ie { get; }
    }
}
