/*
 * Copies the four document numbers of a Pessoa once at construction; the get-only properties
 * cannot change afterwards.
 */
namespace TalriBex.ServiceDbf.Objects.Pessoas
{
    public class Documento
    {
        public Documento(Pessoa pessoa)
        {
            Cpf = pessoa.Cpf;
            Cnpj = pessoa.Cnpj;
            Ie = pessoa.Ie;
            Rg = pessoa.Rg;
        }

        public string Cpf { get; }
        public string Cnpj { get; }
        public string Ie { get; }
        public string Rg { get; }
    }
}
