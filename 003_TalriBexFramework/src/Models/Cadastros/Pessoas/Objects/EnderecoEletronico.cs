/*
 * Holds a single electronic address string, passed through ToStringEmpty, with an empty-string
 * null object for records that lack one.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class EnderecoEletronico
    {
        public string Endereco { get; }

        public EnderecoEletronico(string endereco)
        {
            Endereco = endereco.ToStringEmpty();
        }
    }

    public class EnderecoEletronicoNull : EnderecoEletronico
    {
        public EnderecoEletronicoNull() : base(string.Empty)
        {
        }
    }
}
