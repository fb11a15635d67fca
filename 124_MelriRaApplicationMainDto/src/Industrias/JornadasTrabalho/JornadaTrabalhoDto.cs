/*
 * Work-schedule entity grouping its per-weekday DiaTrabalhoDto entries. The list starts empty
 * rather than null.
 */
namespace MelriRa.Application.Main.Dto.Industrias.JornadasTrabalho
{
    using System.Collections.Generic;
    using System.Linq;

    public class JornadaTrabalhoDto : EntityBaseDto
    {
        public virtual IEnumerable<DiaTrabalhoDto> DiasTrabalho { get; set; } = Enumerable.Empty<DiaTrabalhoDto>();
    }
}
