/*
 * Breed DTO with a description and a numeric code. ToText shows only Descricao, and KnownType
 * registers the null subtype for serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    [KnownType(typeof(RacaAnimalDtoNull))]
    public class RacaAnimalDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual int Codigo { get; set; } = 0;
        public override string ToText => Descricao;
    }
}
