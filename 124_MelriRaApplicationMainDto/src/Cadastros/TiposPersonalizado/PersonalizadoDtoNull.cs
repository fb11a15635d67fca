/*
 * Null-object variant whose field and type lists always read as empty, so CamposToText is empty
 * and PossuiCamposPersonalizados is false.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    public class PersonalizadoDtoNull : PersonalizadoDto
    {
        public override IEnumerable<CampoPersonalizadoDto> Campos { get => Enumerable.Empty<CampoPersonalizadoDtoNull>(); }
        public override IEnumerable<TipoPersonalizadoDto> Tipos { get => Enumerable.Empty<TipoPersonalizadoDtoNull>(); }
    }
}
