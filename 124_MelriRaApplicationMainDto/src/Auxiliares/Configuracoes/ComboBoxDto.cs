/*
 * Wraps a selection setting: Valor holds an int and Opcoes the CodigoDescricaoDto choices,
 * starting empty. ComboBoxDtoNull adds an empty Titulo and is registered through KnownType.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.AccessControl;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof(ComboBoxDtoNull))]
    public class ComboBoxDto : TipoDto
    {
        [AllowNull]
        public virtual int Valor { get; set; }
        /// <summary>
        /// AllowNull lets Opcoes be set to null, so readers cannot assume the list is present just
        /// because it starts empty.
        /// </summary>
        [AllowNull] 
        public virtual IEnumerable<CodigoDescricaoDto> Opcoes { get; set; } = new List<CodigoDescricaoDto>();
    }


    public class ComboBoxDtoNull : ComboBoxDto
    {
        public override string Titulo { get; set; } = string.Empty;

        [AllowNull]
        public override int Valor { get; set; }

        public override IEnumerable<CodigoDescricaoDto> Opcoes { get; set; } = new List<CodigoDescricaoDto>();
    }
}
