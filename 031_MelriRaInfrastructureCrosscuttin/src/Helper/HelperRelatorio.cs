using System.Linq;
using DevExpress.XtraReports.UI;

namespace MelriRa.Infrastructure.Crosscutting.Report.Helper
{
    /// <summary>
    /// Layout changes that reports make to their bands before the document is built.
    /// </summary>
    public static class HelperRelatorio
    {
        /// <summary>
        /// Takes a row of controls out of the band: the controls below the row move up by its
        /// height and the band shrinks by it. Returns that height, for the band that takes the room.
        /// </summary>
        public static float RemoverLinha(Band banda, params XRControl[] controles)
        {
            if (controles.Length == 0)
                return 0F;

            var topo = controles.Min(x => x.TopF);
            var altura = controles.Max(x => x.TopF + x.HeightF) - topo;

            foreach (var controle in controles)
                controle.Parent?.Controls.Remove(controle);

            foreach (var controle in banda.Controls.Where(x => x.TopF >= topo + altura))
                controle.TopF -= altura;

            banda.HeightF -= altura;
            return altura;
        }
    }
}
