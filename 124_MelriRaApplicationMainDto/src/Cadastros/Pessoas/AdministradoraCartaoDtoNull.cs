/*
 * Null-object variant whose getters always return an empty sequence or empty string; the inherited
 * setters still store values, but these getters never read them back.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class AdministradoraCartaoDtoNull : AdministradoraCartaoDto
    {
        public override IEnumerable<RedeDto> Redes => Enumerable.Empty<RedeDto>();

        public override string SerialPos { get { return string.Empty; } }

        public override string CodigoEstabelecimento { get { return string.Empty; } }
    }
}
