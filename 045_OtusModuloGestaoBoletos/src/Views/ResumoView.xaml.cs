/*
 * Code-behind for the summary screen's user control; its constructor only loads the XAML-defined
 * layout.
 */
using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting.Style;
using MelriRa.Infrastructure.Crosscutting.Style.Attributes;
using MelriRa.Infrastructure.Crosscutting.Style.ListViews;

namespace Otus.Modulo.GestaoBoletos.Views
{
    public partial class ResumoView : UserControl
    {      
        public ResumoView()
        {
            InitializeComponent();
        }
    }
}
