/*
 * Code-behind for ReboqueView, a CustomUserControl whose constructor only loads its markup-defined
 * content through InitializeComponent.
 */
using Otus.Infraestrutura.UserControls;
using System.Windows;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Views.ManifestoEletronicoDocumentoFiscalFichaViewDetalhes
{
	public partial class ReboqueView : CustomUserControl
	{
		public ReboqueView()
		{
			InitializeComponent();
		}
	}
}
