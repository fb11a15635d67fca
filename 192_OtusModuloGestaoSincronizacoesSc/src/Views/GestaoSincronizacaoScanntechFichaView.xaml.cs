/*
 * Code-behind for the ficha view, marked with the SomenteLeitura attribute, that only loads its
 * XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Otus.Modulo.GestaoSincronizacoesScanntech.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.GestaoSincronizacoesScanntech.Views
{
	[SomenteLeitura]
	public partial class GestaoSincronizacaoScanntechFichaView : UserControl
	{
		public GestaoSincronizacaoScanntechFichaView()
		{
			InitializeComponent();
		}
	}
}
