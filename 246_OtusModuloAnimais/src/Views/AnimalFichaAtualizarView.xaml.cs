/*
 * Code-behind for a navigable WPF control registered by AnimalModulo. Its constructor only loads
 * the layout declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.UserControls;

namespace Otus.Modulo.Animais.Views
{
    /// <summary>
    /// Interaction logic for AnimalFichaAtualizarView.xaml
    /// </summary>
    public partial class AnimalFichaAtualizarView : UserControl
    {
        public AnimalFichaAtualizarView()
        {
            // This must run first in the constructor, before any named element is used.
            InitializeComponent();
        }
    }
}
