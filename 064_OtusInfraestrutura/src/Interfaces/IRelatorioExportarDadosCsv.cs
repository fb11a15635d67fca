/*
 * Async source of rows for CSV export, typed only as a sequence of object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IRelatorioExportarDadosCsv
    {
        Task<IEnumerable<object>> ExportarDadosCsv();
    }
}
