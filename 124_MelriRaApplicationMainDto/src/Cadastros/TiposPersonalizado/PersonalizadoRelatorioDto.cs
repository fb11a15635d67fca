/*
 * Builds a printable block from a list of custom fields: CamposToText keeps only those with
 * ExibirImpressao true and joins their ToText with "\n", giving an empty string when none qualify.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    [KnownType(typeof(PersonalizadoRelatorioDtoNull))]
    public class PersonalizadoRelatorioDto
    {
        public virtual IEnumerable<CampoPersonalizadoDto> Campos { get; set; } = new List<CampoPersonalizadoDto>();
        public virtual string CamposToText => string.Join("\n", Campos.Where(x => x.ExibirImpressao == true).Select(x => x.ToText));
    }

    [KnownType(typeof(PersonalizadoRelatorioDtoNull))]
    public class PersonalizadoRelatorioDtoNull : PersonalizadoRelatorioDto
    {
        /// <summary>
        /// Only the getter is overridden: the inherited setter still stores a value, but every read
        /// returns a new empty list, so CamposToText is always empty here.
        /// </summary>
        public override IEnumerable<CampoPersonalizadoDto> Campos => new List<CampoPersonalizadoDto>();
    }
}
