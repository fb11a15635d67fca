/*
 * Code-behind for a WPF control that AnimalModulo registers for navigation; all behaviour comes
 * from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views
{
    /// <summary>
    /// Interaction logic for AnimalFichaAdicionarView.xaml
    /// </summary>
    public partial class AnimalFichaAdicionarView : UserControl
    {
        public AnimalFichaAdicionarView()
        {
            // This builds the XAML tree, so named elements stay null until it runs.
            InitializeComponent();
        }
    }
}
