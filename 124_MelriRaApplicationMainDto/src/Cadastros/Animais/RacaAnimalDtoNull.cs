/*
 * Null-object breed: only the getters are overridden, so values written through the inherited
 * Descricao or Codigo setters still read back as empty and 0.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    public class RacaAnimalDtoNull : RacaAnimalDto
    {
        public override string Descricao => string.Empty;
        public override int Codigo => 0;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
