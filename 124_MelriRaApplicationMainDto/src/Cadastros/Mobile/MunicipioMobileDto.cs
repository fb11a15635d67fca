/*
 * Mobile municipality record with name, numeric IBGE code, state abbreviation and state name,
 * whose text fields default to empty instead of null.
 */
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class MunicipioMobileDto : BaseDto
    {
        public string Nome { get; set; } = string.Empty;
        public int CodigoIbge { get; set; }
        public string Uf { get; set; } = string.Empty;
        public string Estado { get; set; } = string.Empty;
    }
}
