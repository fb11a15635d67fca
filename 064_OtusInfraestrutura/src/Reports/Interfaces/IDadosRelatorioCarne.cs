/*
 * Report data holding a settable list of IDadosRelatorioCarneItem entries.
 */
using System.Collections.Generic;

namespace Otus.Infraestrutura.Reports.Interfaces
{
    public interface IDadosRelatorioCarne
    {
        IList<IDadosRelatorioCarneItem> CarneItens { get; set; }
    }
}
