/*
 * Null-object form of the vehicle DTO: each overridden getter returns an empty string, while
 * assignments still reach the base setters and are never read back through this type.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class PessoaVeiculoMobileDtoNull : PessoaVeiculoMobileDto
    {
        [DataMember]
        public override string Placa
        {
            get => string.Empty;
        }

        [DataMember]
        public override string Antt
        {
            get => string.Empty;
        }

        [DataMember]
        public override string Uf
        {
            get => string.Empty;
        }
    }
}
