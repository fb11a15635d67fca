/*
 * Pairs a DevExpress XtraReport with a boolean flag so both travel together as one object.
 */
using DevExpress.XtraReports.UI;

namespace MelriRa.Infrastructure.Crosscutting.Report.Events
{
    public class FavoritouRelatorioEvent
    {
        /// <summary>
        /// Stores both arguments as given, without rejecting a null report.
        /// </summary>
        public FavoritouRelatorioEvent(XtraReport relatorio, bool favoritou)
        {
            Relatorio = relatorio;
            Favoritou = favoritou;
        }

        public XtraReport Relatorio { get; set; }
        public bool Favoritou { get; set; }
    }
}
