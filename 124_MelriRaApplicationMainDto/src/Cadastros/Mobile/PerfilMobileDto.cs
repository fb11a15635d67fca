/*
 * Holds a profile's description and its restrictions, which start as an empty list rather than
 * null.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class PerfilMobileDto : EntityDto
    {
        public string Descricao { get; set; } = string.Empty;
        public IEnumerable<RestricaoDto> Restricoes { get; set; } = new List<RestricaoDto>();
    }
}
