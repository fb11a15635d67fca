/*
 * Field value holding several references; Referencias starts as an empty sequence, so it is not
 * null by default.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    public class CampoListaReferenciaDto : CampoDto
    {
        public IEnumerable<string> Referencias { get; set; } = Enumerable.Empty<string>();
    }
}
