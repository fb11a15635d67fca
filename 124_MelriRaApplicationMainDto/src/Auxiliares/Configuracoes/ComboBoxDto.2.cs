/*
 * Holds a selectable setting: an integer chosen value plus the list of code-description pairs it
 * can be picked from.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;


namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof(ComboBoxDtoNull))]
    public class ComboBoxDto : TipoDto
    {
        public virtual int Valor { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new instance enumerates with no options.
        /// </summary>
        public virtual IEnumerable<CodigoDescricaoDto> Opcoes { get; set; } = new List<CodigoDescricaoDto>();
    }
}
