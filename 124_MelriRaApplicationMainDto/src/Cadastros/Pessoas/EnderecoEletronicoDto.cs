/*
 * Holds Endereco and Contato, both starting as empty strings rather than null. KnownType lets
 * data-contract serialization accept the null subtype, whose reads always return empty.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(EnderecoEletronicoDtoNull))]
    public class EnderecoEletronicoDto
    {
        private string _endereco = string.Empty;
        public virtual string Endereco
        {
            get => _endereco;
            set => _endereco = value;
        }

        private string _contato = string.Empty;
        public virtual string Contato
        {
            get => _contato;
            set => _contato = value;
        }
    }

    public class EnderecoEletronicoDtoNull : EnderecoEletronicoDto
    {
        /// <summary>
        /// Only the getter is overridden, so assignments still reach the inherited field, but reads
        /// here stay empty.
        /// </summary>
        public override string Endereco => string.Empty;

        public override string Contato => string.Empty;
    }
}
