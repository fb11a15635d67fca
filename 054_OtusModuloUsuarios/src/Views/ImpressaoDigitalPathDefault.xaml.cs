/*
 * Code-behind for a user control whose constructor loads the matching XAML through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Otus.Modulo.Usuarios.Views
{
    /// <summary>
    /// Interação lógica para ImpressaoDigitalPathDefault.xaml
    /// </summary>
    public partial class ImpressaoDigitalPathDefault : UserControl
    {
        public ImpressaoDigitalPathDefault()
        {
            InitializeComponent();
        }
    }
}
