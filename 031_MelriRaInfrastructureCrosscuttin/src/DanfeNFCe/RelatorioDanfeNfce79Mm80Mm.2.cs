using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;

namespace MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe
{
    /// <summary>
    /// Relatorio de impressao Danfe para Impressora 80mm
    /// </summary>
    public partial class RelatorioDanfeNfce79Mm80Mm : XtraReport, IRelatorio
    {
    }
}
