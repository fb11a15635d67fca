/*
 * Numeric code and description of a system for mobile clients, with description defaulting to
 * null.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class SistemaMobileDto : BaseDto
    {
        public virtual int Codigo { get; set; }

        public virtual string Descricao { get; set; }
    }
}
