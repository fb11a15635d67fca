/*
 * Extends the print metadata with an async ObterRelatorio that yields a DevExpress XtraReport.
 */
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IViewModelItemImprimirRelatorio : IViewModelImprimir
    {
        Task<XtraReport> ObterRelatorio();
    }
}
