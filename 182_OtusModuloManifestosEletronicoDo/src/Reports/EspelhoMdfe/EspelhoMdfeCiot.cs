/*
 * Report class whose constructor calls InitializeComponent, which builds its bands, label bindings
 * and calculated field.
 */
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Reports.EspelhoMdfe
{
    public partial class EspelhoMdfeCiot : XtraReport
    {
        public EspelhoMdfeCiot()
        {
            InitializeComponent();
        }
    }
}
