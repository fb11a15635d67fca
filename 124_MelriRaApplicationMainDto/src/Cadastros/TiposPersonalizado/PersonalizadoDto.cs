/*
 * Custom fields and types of a record, with printable text built from the fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    [KnownType(typeof(PersonalizadoDtoNull))]
    public class PersonalizadoDto
    {
        public virtual IEnumerable<CampoPersonalizadoDto> Campos { get; set; } = Enumerable.Empty<CampoPersonalizadoDtoNull>();
        public virtual IEnumerable<TipoPersonalizadoDto> Tipos { get; set; } = Enumerable.Empty<TipoPersonalizadoDtoNull>();

        public virtual string CamposToText
        {
            // Hidden fields are skipped, and an empty Campos yields an empty string.
            get => string.Join("\n", Campos.Where(x => x.ExibirImpressao).Select(x => x.ToText));
        }

        /// <summary>
        /// Hidden fields are counted too, so this can be true while CamposToText is empty.
        /// </summary>
        public virtual bool PossuiCamposPersonalizados => Campos.Any();
    }
}
