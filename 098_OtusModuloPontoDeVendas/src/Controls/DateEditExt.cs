/*
 * Swallows Up and Down arrow keys while the popup is closed; every other key reaches the base
 * DateEdit.
 */
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.Controls
{
	public class DateEditExt : DateEdit
	{
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			if (!IsPopupOpen)
			{
				if (e.Key == Key.Down || e.Key == Key.Up)
				{
					e.Handled = true;
					return;
				}
			}
			base.OnPreviewKeyDown(e);
		}
	}
}
