/*
 * Card-administrator data passed between layers: the networks it works with, a POS serial and an
 * establishment code, each starting empty rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Lets a data-contract serializer accept the AdministradoraCartaoDtoNull subtype wherever this
    /// type is declared.
    /// </summary>
    [KnownType(typeof(AdministradoraCartaoDtoNull))]
    public class AdministradoraCartaoDto
    {
        private IEnumerable<RedeDto> redes = Enumerable.Empty<RedeDto>();
        public virtual IEnumerable<RedeDto> Redes
        {
            get { return redes; }
            set { redes = value; }
        }

        private string serialPos = string.Empty;
        public virtual string SerialPos
        {
            get { return serialPos; }
            set { serialPos = value; }
        }

        private string codigoEstabelecimento = string.Empty;
        public virtual string CodigoEstabelecimento
        {
            get { return codigoEstabelecimento; }
            set { codigoEstabelecimento = value; }
        }
    }
}
