/*
 * Null-object species: getter-only overrides pin empty text and DateTime.MinValue, so a Descricao
 * assigned through the inherited setter is never read back.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class EspecieAnimalDtoNull : EspecieAnimalDto
    {
        public override string Descricao => string.Empty;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
