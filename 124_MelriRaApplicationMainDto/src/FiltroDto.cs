/*
 * Holds a numeric filter code and a sequence of reference strings. The sequence starts empty
 * rather than null.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto
{
    public class FiltroDto
    {
        private IEnumerable<string> _referenciaFiltro = Enumerable.Empty<string>();

        public virtual int CodigoFiltro { get; set; }
        public virtual IEnumerable<string> ReferenciaFiltro
        {
            get => _referenciaFiltro;
            // Keeps the caller's sequence reference as given, without copying it into a list.
            set => _referenciaFiltro = value;
        }
    }
}
