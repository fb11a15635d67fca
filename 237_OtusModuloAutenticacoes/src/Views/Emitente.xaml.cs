/*
 * Code-behind for the Emitente control; the constructor only loads its XAML through
 * InitializeComponent.
 */
using Otus.Modulo.Autenticacoes.ViewModels;
using System.Windows.Controls;

namespace Otus.Modulo.Autenticacoes.Views
{
    /// <summary>
    /// Interaction logic for Emitente.xaml
    /// </summary>
    public partial class Emitente : UserControl
    {
        public Emitente()
        {
            InitializeComponent();
        }
    }
}
