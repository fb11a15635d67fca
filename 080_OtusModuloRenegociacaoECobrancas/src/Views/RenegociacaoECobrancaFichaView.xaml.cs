/*
 * Code-behind for RenegociacaoECobrancaFichaView, which the module registers for navigation; its
 * constructor only loads its XAML markup.
 */
using System.Windows.Controls;
using DevExpress.Mvvm;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting;
using DevExpress.Xpf.Grid;

namespace Otus.Modulo.RenegociacaoECobrancas.Views
{
    public partial class RenegociacaoECobrancaFichaView : UserControl
    {
        public RenegociacaoECobrancaFichaView()
        {
            InitializeComponent();
        }
    }
}
