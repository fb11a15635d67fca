/*
 * Pairs an XML string with its summary lines, and both default to empty values instead of null.
 */
using NullGuard;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.Sngpcs
{
    public class ResumoSngpcDto 
	{
        public string Xml { get; set; } = string.Empty;
        public IEnumerable<ItemResumoSngpcDto> Resumo { get; set; } = Enumerable.Empty<ItemResumoSngpcDto>();
    }

}
