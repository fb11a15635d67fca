/*
 * Species DTO whose Descricao doubles as its ToText display; KnownType lets serializers accept the
 * null subtype.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    [KnownType(typeof(EspecieAnimalDtoNull))]
    public class EspecieAnimalDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public override string ToText => Descricao;
    }
}
